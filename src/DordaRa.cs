using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

#region MailboxConfiguration class
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxConfiguration
{

    private string aliasField;

    private string first_nameField;

    private mailboxConfigurationPaging pagingField = new mailboxConfigurationPaging();

    private string last_nameField;

    private string extensionField;

    private string attendantextensionField;

    private string departmentField;

    private string subscriber_templateField;

    private string tennant_numberField;

    private string creationdateField;

    private string lastlogindateField;

    private string mwiField;

    private string passwordField;

    private List<mailboxConfigurationDist_listCollection> dist_listsField = new List<mailboxConfigurationDist_listCollection>();

    private int dist_listsCount;

    public string alias
    {
        get
        {
            return this.aliasField;
        }
        set
        {
            this.aliasField = value;
        }
    }

    public string first_name
    {
        get
        {
            return this.first_nameField;
        }
        set
        {
            this.first_nameField = value;
        }
    }

    public string last_name
    {
        get
        {
            return this.last_nameField;
        }
        set
        {
            this.last_nameField = value;
        }
    }

    public string extension
    {
        get
        {
            return this.extensionField;
        }
        set
        {
            this.extensionField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("attendant-extension")]
    public string attendantextension
    {
        get
        {
            return this.attendantextensionField;
        }
        set
        {
            this.attendantextensionField = value;
        }
    }

    public string department
    {
        get
        {
            return this.departmentField;
        }
        set
        {
            this.departmentField = value;
        }
    }

    public string subscriber_template
    {
        get
        {
            return this.subscriber_templateField;
        }
        set
        {
            this.subscriber_templateField = value;
        }
    }

    public string tennant_number
    {
        get
        {
            return this.tennant_numberField;
        }
        set
        {
            this.tennant_numberField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("creation-date")]
    public string creationdate
    {
        get
        {
            return this.creationdateField;
        }
        set
        {
            this.creationdateField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("last-login-date")]
    public string lastlogindate
    {
        get
        {
            return this.lastlogindateField;
        }
        set
        {
            this.lastlogindateField = value;
        }
    }

    public string mwi
    {
        get
        {
            return this.mwiField;
        }
        set
        {
            this.mwiField = value;
        }
    }

    public mailboxConfigurationPaging paging
    {
        get
        {
            return this.pagingField;
        }
        set
        {
            this.pagingField = value;
        }
    }

    public string password
    {
        get
        {
            return this.passwordField;
        }
        set
        {
            this.passwordField = value;
        }
    }

    public int Totaldist_lists
    {
        get
        {
            return dist_listsCount;
        }
        set
        {
            dist_listsCount = value;
        }
    }

    [System.Xml.Serialization.XmlArrayItemAttribute("dist_list", IsNullable = false)]
    public List<mailboxConfigurationDist_listCollection> dist_lists
    {
        get
        {
            return this.dist_listsField;
        }
        set
        {
            this.dist_listsField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxConfigurationPaging
{

    private string pager_numberField;

    private string callback_numberField;

    public string pager_number
    {
        get
        {
            return this.pager_numberField;
        }
        set
        {
            this.pager_numberField = value;
        }
    }

    public string callback_number
    {
        get
        {
            return this.callback_numberField;
        }
        set
        {
            this.callback_numberField = value;
        }
    }
}

public class mailboxConfigurationDist_listCollection : System.Collections.CollectionBase
{
    public void Add(mailboxConfigurationDist_list oDistList)
    {
        List.Add(oDistList);
    }

    public mailboxConfigurationDist_list GetDistListData(int index)
    {
        return (mailboxConfigurationDist_list)List[index];
    }

    public bool Remove(int index)
    {
        if (index > Count - 1 || index < 0)
        {
            return false;
        }
        else
        {
            List.RemoveAt(index);
            return true;
        }
    }

}

public class mailboxConfigurationDist_listDL_memberCollection : System.Collections.CollectionBase
{
    public void Add(mailboxConfigurationDist_listDl_member oDistListMember)
    {
        List.Add(oDistListMember);
    }

    public bool Remove(int index)
    {
        if (index > Count - 1 || index < 0)
        {
            return false;
        }
        else
        {
            List.RemoveAt(index);
            return true;
        }
    }

    // Valid the array index for GetDistListData
    public bool CheckIndex(int index)
    {
        if (index > Count - 1 || index < 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public mailboxConfigurationDist_listDl_member GetDistListData(int index)
    {
        return (mailboxConfigurationDist_listDl_member)List[index];
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxConfigurationDist_list
{

    private mailboxConfigurationDist_listDL_memberCollection dl_memberField = new mailboxConfigurationDist_listDL_memberCollection();

    private string idField;

    [System.Xml.Serialization.XmlElementAttribute("dl_member")]
    public mailboxConfigurationDist_listDL_memberCollection dl_member
    {
        get
        {
            return this.dl_memberField;
        }
        set
        {
            this.dl_memberField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string id
    {
        get
        {
            return this.idField;
        }
        set
        {
            this.idField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxConfigurationDist_listDl_member
{

    private string typeField;

    private string valueField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type
    {
        get
        {
            return this.typeField;
        }
        set
        {
            this.typeField = value;
        }
    }

    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value
    {
        get
        {
            return this.valueField;
        }
        set
        {
            this.valueField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxSpeech
{

    private string name_audio_fileField;
    private string speech_dist_listsField;
    private mailboxSpeechGreetings greetingsField = new mailboxSpeechGreetings();
    private mailboxSpeechMessages messagesField = new mailboxSpeechMessages();

    public string name_audio_file
    {
        get
        {
            return this.name_audio_fileField;
        }
        set
        {
            this.name_audio_fileField = value;
        }
    }

    public string speech_dist_lists
    {
        get
        {
            return this.speech_dist_listsField;
        }
        set
        {
            this.speech_dist_listsField = value;
        }
    }

    public mailboxSpeechGreetings greetings
    {
        get
        {
            return this.greetingsField;
        }
        set
        {
            this.greetingsField = value;
        }
    }

    public mailboxSpeechMessages messages
    {
        get
        {
            return this.messagesField;
        }
        set
        {
            this.messagesField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxSpeechGreetings
{

    private string greeting_dayField;

    private string greeting_nightField;

    private string greeting_holidayField;

    private string greeting_busyField;

    public string greeting_day
    {
        get
        {
            return this.greeting_dayField;
        }
        set
        {
            this.greeting_dayField = value;
        }
    }

    public string greeting_night
    {
        get
        {
            return this.greeting_nightField;
        }
        set
        {
            this.greeting_nightField = value;
        }
    }

    public string greeting_holiday
    {
        get
        {
            return this.greeting_holidayField;
        }
        set
        {
            this.greeting_holidayField = value;
        }
    }

    public string greeting_busy
    {
        get
        {
            return this.greeting_busyField;
        }
        set
        {
            this.greeting_busyField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxSpeechMessages
{

    private mailboxSpeechMessagesMain_messageCollection main_messageField = new mailboxSpeechMessagesMain_messageCollection();

    private string number_of_played_messages_exportedField;

    private bool number_of_played_messages_exportedFieldSpecified;

    private string number_of_unplayed_messages_exportedField;

    private bool number_of_unplayed_messages_exportedFieldSpecified;

    [System.Xml.Serialization.XmlElementAttribute("main_message")]
    public mailboxSpeechMessagesMain_messageCollection main_message
    {
        get
        {
            return this.main_messageField;
        }
        set
        {
            this.main_messageField = value;
        }
    }

    public string number_of_played_messages_exported
    {
        get
        {
            return this.number_of_played_messages_exportedField;
        }
        set
        {
            this.number_of_played_messages_exportedField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool number_of_played_messages_exportedSpecified
    {
        get
        {
            return this.number_of_played_messages_exportedFieldSpecified;
        }
        set
        {
            this.number_of_played_messages_exportedFieldSpecified = value;
        }
    }

    public string number_of_unplayed_messages_exported
    {
        get
        {
            return this.number_of_unplayed_messages_exportedField;
        }
        set
        {
            this.number_of_unplayed_messages_exportedField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool number_of_unplayed_messages_exportedSpecified
    {
        get
        {
            return this.number_of_unplayed_messages_exportedFieldSpecified;
        }
        set
        {
            this.number_of_unplayed_messages_exportedFieldSpecified = value;
        }
    }
}

public class mailboxSpeechMessagesMain_messageCollection : System.Collections.CollectionBase
{
    public void Add(mailboxSpeechMessagesMain_message oMain_message)
    {
        List.Add(oMain_message);
    }

    // The XML serializer reads the collection's items through this indexer.
    public mailboxSpeechMessagesMain_message this[int index]
    {
        get
        {
            return (mailboxSpeechMessagesMain_message)List[index];
        }
    }

    public mailboxSpeechMessagesMain_message GetMainMessageDetials(int index)
    {
        try
        {
            return (mailboxSpeechMessagesMain_message)List[index];
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    // Call custom IComparer.
    public void SortByID()
    {
        // Create the comparer object.
        System.Collections.IComparer mainMessaegIDSortHelper = new MainMessaegIDSortHelper();

        InnerList.Sort(mainMessaegIDSortHelper);
    }

    private class MainMessaegIDSortHelper : System.Collections.IComparer
    {
        public int Compare(Object x, Object y)
        {
            mailboxSpeechMessagesMain_message xMessage = (mailboxSpeechMessagesMain_message)x;
            mailboxSpeechMessagesMain_message yMessage = (mailboxSpeechMessagesMain_message)y;

            if (xMessage.id > yMessage.id)
                return 1;
            else if (xMessage.id < yMessage.id)
                return -1;
            else
                return 0;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxSpeechMessagesMain_message
{

    private mailboxSpeechMessagesMain_messageMessage messageField = new mailboxSpeechMessagesMain_messageMessage();

    private mailboxSpeechMessagesMain_messageSiblingsSiblingCollection siblingsField = new mailboxSpeechMessagesMain_messageSiblingsSiblingCollection();

    private string[] textField;

    private int idField;

    [System.Xml.Serialization.XmlElementAttribute("message")]
    public mailboxSpeechMessagesMain_messageMessage message
    {
        get
        {
            return this.messageField;
        }
        set
        {
            this.messageField = value;
        }
    }

    [System.Xml.Serialization.XmlArrayItemAttribute("sibling", typeof(mailboxSpeechMessagesMain_messageSiblingsSibling), IsNullable = false)]
    public mailboxSpeechMessagesMain_messageSiblingsSiblingCollection siblings
    {
        get
        {
            return this.siblingsField;
        }
        set
        {
            this.siblingsField = value;
        }
    }

    [System.Xml.Serialization.XmlTextAttribute()]
    public string[] Text
    {
        get
        {
            return this.textField;
        }
        set
        {
            this.textField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int id
    {
        get
        {
            return this.idField;
        }
        set
        {
            this.idField = value;
        }
    }
}

public class mailboxSpeechMessagesMain_messageSiblingsSiblingCollection : System.Collections.CollectionBase
{
    public void Add(mailboxSpeechMessagesMain_messageSiblingsSibling oSiblingmessage)
    {
        List.Add(oSiblingmessage);
    }

    // The XML serializer reads the collection's items through this indexer.
    public mailboxSpeechMessagesMain_messageSiblingsSibling this[int index]
    {
        get
        {
            return (mailboxSpeechMessagesMain_messageSiblingsSibling)List[index];
        }
    }

    // Call custom IComparer.
    public void SortByID()
    {
        // Create the comparer object.
        System.Collections.IComparer sibilingIDSortHelper = new SibilingIDSortHelper();

        InnerList.Sort(sibilingIDSortHelper);
    }

    public mailboxSpeechMessagesMain_messageSiblingsSibling GetSibilingDetails(int index)
    {
        try
        {
            return (mailboxSpeechMessagesMain_messageSiblingsSibling)List[index];
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    private class SibilingIDSortHelper : System.Collections.IComparer
    {
        public int Compare(Object x, Object y)
        {
            mailboxSpeechMessagesMain_messageSiblingsSibling xMessage = (mailboxSpeechMessagesMain_messageSiblingsSibling)x;
            mailboxSpeechMessagesMain_messageSiblingsSibling yMessage = (mailboxSpeechMessagesMain_messageSiblingsSibling)y;

            if (xMessage.id > yMessage.id)
                return 1;
            else if (xMessage.id < yMessage.id)
                return -1;
            else
                return 0;
        }
    }
}
#endregion


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxSpeechMessagesMain_messageMessage
{

    private string senderField;

    private string date_timeField;

    private string is_playedField;

    private string is_urgentField;

    private string message_filenameField;

    private string fax_message_filenameField;

    public string sender
    {
        get
        {
            return this.senderField;
        }
        set
        {
            this.senderField = value;
        }
    }

    public string date_time
    {
        get
        {
            return this.date_timeField;
        }
        set
        {
            this.date_timeField = value;
        }
    }

    public string is_played
    {
        get
        {
            return this.is_playedField;
        }
        set
        {
            this.is_playedField = value;
        }
    }

    public string is_urgent
    {
        get
        {
            return this.is_urgentField;
        }
        set
        {
            this.is_urgentField = value;
        }
    }

    public string message_filename
    {
        get
        {
            return this.message_filenameField;
        }
        set
        {
            this.message_filenameField = value;
        }
    }

    public string Fax_message_filename
    {
        get
        {
            return this.fax_message_filenameField;
        }
        set
        {
            this.fax_message_filenameField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxSpeechMessagesMain_messageSiblingsSibling
{

    private mailboxSpeechMessagesMain_messageMessage messageField = new mailboxSpeechMessagesMain_messageMessage();

    private int idField;

    [System.Xml.Serialization.XmlElementAttribute("message")]
    public mailboxSpeechMessagesMain_messageMessage message
    {
        get
        {
            return this.messageField;
        }
        set
        {
            this.messageField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int id
    {
        get
        {
            return this.idField;
        }
        set
        {
            this.idField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class mailboxSpeechMessagesMain_messageSiblingsSiblingMessage
{

    private string senderField;

    private string date_timeField;

    private string is_playedField;

    private string is_urgentField;

    private string message_filenameField;

    private string fax_message_filenameField;

    public string sender
    {
        get
        {
            return this.senderField;
        }
        set
        {
            this.senderField = value;
        }
    }

    public string date_time
    {
        get
        {
            return this.date_timeField;
        }
        set
        {
            this.date_timeField = value;
        }
    }

    public string is_played
    {
        get
        {
            return this.is_playedField;
        }
        set
        {
            this.is_playedField = value;
        }
    }

    public string is_urgent
    {
        get
        {
            return this.is_urgentField;
        }
        set
        {
            this.is_urgentField = value;
        }
    }

    public string message_filename
    {
        get
        {
            return this.message_filenameField;
        }
        set
        {
            this.message_filenameField = value;
        }
    }

    public string Fax_message_filename
    {
        get
        {
            return this.fax_message_filenameField;
        }
        set
        {
            this.fax_message_filenameField = value;
        }
    }
}
