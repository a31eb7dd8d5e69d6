using System;

namespace DordaRa
{/// <summary>
    /// Object Types which can be remapped (for non searchspaces)
    /// </summary>
    public enum ConnectionObjectType
    {
        /// <summary>
        /// The values are compared numerically, and 2 is not used; renumbering would change the
        /// meaning of existing values.
        /// </summary>
        NoObjectType = 0,
        SystemCallHandler = 1,
        User = 3,
        DistributionList = 4,
        UserWithoutMailbox = 5,//Mailbox stores are designated by ObjectId=this value and MailboxStoreObject with objectId = their ObjectId
        VPIMContact = 6,
        BridgeContact = 7,
        SystemContact = 8,
        UnityContact = 9,
        NameLookupHandler = 10,
        InterviewHandler = 11,
        GlobalUser = 12,
        RoutingRule_Direct = 13,
        RoutingRule_Forwarded = 14,
        SubscriberTemplate = 15,
        CallHandlerTemplate = 16,
        SMPPProvider = 17,
        PersonalCallTransferRule = 18,
    }
}
