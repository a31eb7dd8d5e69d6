/*
 * Builds the subscriber-selection step of an import wizard. Each XML file path listed in Page2's
 * validated table is parsed into one UserData object in GlobalItems.oUserData, and those users are
 * shown in a grid whose first column is a boolean 'selected' checkbox. Parsing and duplicate
 * checking run on a background task while Reload shows a splash screen modally and keeps pumping
 * messages; the worker then hands grid binding back to the UI thread. Rows whose alias or
 * extension repeats are marked 'Conflict', tinted yellow, and can't be ticked by clicks or by the
 * select-all checkbox. When bOKToProceed is called and at least one row is ticked, the ticks are
 * copied onto each UserData's IsSelected by matching alias.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using Cisco.Utility;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace DordaRa
{
    public partial class Page3_SelectUsersToImport : FrmWizardPageBase
    {
        /// <summary>
        /// Single shared page handed out by Default. The constructor stores the first page ever
        /// built here, and the field is cleared only when a page created through Default closes.
        /// </summary>
        public static Page3_SelectUsersToImport _defaultInstance;
        /// <summary>
        /// Backing table for the grid. It is cleared, filled and validated on the worker task in
        /// loadDataFromXMLFiles, and read or edited on the UI thread by the click, select-all and
        /// proceed code. InitializeDataTable adds its text columns, and the 'selected' column is
        /// added at ordinal 0 on the first fill.
        /// </summary>
        private DataTable dtUersFromXMLFiles = new DataTable();
        /// <summary>
        /// Declared here rather than with the other designer fields; InitializeComponent creates it
        /// and wires its click, double-click and formatting handlers.
        /// </summary>
        public CustomDataGridView dataGridUsersFromXMLFiles;

        /// <summary>
        /// Constructor
        /// </summary>
        public Page3_SelectUsersToImport()
        {
            InitializeComponent();

            // A page built with new still becomes the shared instance if none exists yet, but no
            // FormClosed handler is attached in that case, so the field keeps pointing at it after
            // it closes.
            if (_defaultInstance == null)
            {
                _defaultInstance = this;
            }
        }

        ////Providing instance to externel form, Accondingly set other initializtion data.
        public static Page3_SelectUsersToImport Default
        {
            get
            {
                if (_defaultInstance == null)
                {

                    // Created lazily on first access; the handler attached below resets the field
                    // when this form closes, so the next access builds a fresh page.
                    _defaultInstance = new Page3_SelectUsersToImport();
                    _defaultInstance.FormClosed += defaultInstance_FormClosed;
                }

                return _defaultInstance;
            }
        }

        /// <summary>
        /// Event raised on clicking on close button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _defaultInstance = null;
        }

        /// <summary>
        /// Load data in page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page3_SelectUsersToImport_Load(object sender, EventArgs e)
        {
            // Wizard navigation targets are set on every Load, and both come from the neighbouring
            // pages' shared instances.
            formNext = Page4_ChooseTemplates.Default;
            formPrev = Page2_ValidateXMLFilesWithXSD.Default;
            labelTitle.Text = "Select Subscribers To Import";

            // Columns must exist before Reload, because the worker fills rows by column name.
            // InitializeDataTable adds them without checking whether they already exist, so it has
            // to run only once per page instance.
            InitializeDataTable();
            Reload();
        }

        /// <summary>
        /// Event raised on clicking on checkbox button with header 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkSelectAll_Click(object sender, EventArgs e)
        {
            // Checked is read after the click has already flipped it, so the new state is pushed
            // to every non-conflict row.
            SetCheckBoxForAllUsers(checkSelectAll.Checked);
        }

        /// <summary>
        /// Event raised on clicking on cell of datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridUsersFromXMLFiles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on column 0, the 'selected' column that loadDataFromXMLFiles places
            // first, count. RowIndex -1 is the header row, where the select-all checkbox sits
            // instead.
            if (e.ColumnIndex != 0 || e.RowIndex < 0)
            {
                return;
            }
            //By clicking on row we should change state of selected cell. Should not happend if status is 'Conflict'
            if (!dataGridUsersFromXMLFiles.Rows[e.RowIndex].Cells["Status"].Value.ToString().Equals("Conflict"))
            {
                // The grid is read-only with programmatic edit mode, so the checkbox cell never
                // toggles by itself; this assignment does it. Equals(true) turns false into true
                // and true into false. Non-conflict rows hold a DBNull Status whose ToString is
                // empty, so they pass the check.
                dataGridUsersFromXMLFiles.Rows[e.RowIndex].Cells["selected"].Value = !dataGridUsersFromXMLFiles.Rows[e.RowIndex].Cells["selected"].Value.Equals(true);
            }
        }

        /// <summary>
        /// Event raised on double cliking on cell of datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridUsersFromXMLFiles_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 0 || e.RowIndex < 0)
            {
                return;
            }
            //By double clicking on row we should change state of selected cell. Should not happend if status is 'Conflict'
            if (!dataGridUsersFromXMLFiles.Rows[e.RowIndex].Cells["Status"].Value.ToString().Equals("Conflict"))
            {
                // Same toggle rule as the single-click handler: column 0 only, data rows only, and
                // conflict rows are left untouched.
                dataGridUsersFromXMLFiles.Rows[e.RowIndex].Cells["selected"].Value = !dataGridUsersFromXMLFiles.Rows[e.RowIndex].Cells["selected"].Value.Equals(true);
            }
        }

        /// <summary>
        /// Event raised to set formatting on cell of datagrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridUsersFromXMLFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Row colour is set when the row's first cell is formatted, and DefaultCellStyle
                // applies it to every cell of that row.
                if (e.ColumnIndex == 0)
                {
                    DataGridViewRow oRow = dataGridUsersFromXMLFiles.Rows[e.RowIndex];

                    if (oRow.Cells["Status"].Value.ToString().Equals("Conflict"))
                    {
                        oRow.DefaultCellStyle.BackColor = Color.LightYellow;
                    }
                    else
                    {
                        oRow.DefaultCellStyle.BackColor = Color.White;
                    }

                }
            }
            catch (Exception oEx)
            {
                // Errors here are only written to the console, so painting of the rest of the grid
                // continues.
                Console.WriteLine(oEx);
            }
        }

        /// <summary>
        /// Reload data in form
        /// </summary>
        private void Reload()
        {
            // When the grid has rows it is detached before the worker clears and refills the
            // table, so those off-thread table changes are not pushed into a bound control.
            // Binding is restored on the UI thread at the end of loadDataFromXMLFiles.
            if (dataGridUsersFromXMLFiles.Rows.Count != 0)
            {
                dataGridUsersFromXMLFiles.DataSource = null;
                dataGridUsersFromXMLFiles.Refresh();
            }

            // Select-all is reset because the reloaded table starts with every row unticked.
            if (checkSelectAll.Visible && checkSelectAll.Checked == true)
            {
                checkSelectAll.Checked = false;
            }
            
            try
            {
                FrmSplashScreen _splashScreen = new FrmSplashScreen();
                // Loading starts only once the splash is on screen, and ShowDialog below blocks
                // until this handler closes the splash after the task ends.
                _splashScreen.Shown += new EventHandler((object e, EventArgs x) =>
                {
                    // The UI thread waits in 50 ms slices and calls Application.DoEvents between
                    // them. A plain Wait would deadlock, because the worker's EndInvoke needs this
                    // thread to run the posted binding delegate, and the splash would also stop
                    // repainting.
                    Task oTask = Task.Factory.StartNew(() =>
                    {
                       
                            loadDataFromXMLFiles();
                        
                    });
                    //To avoid splash screen unresponsive.
                    while (!oTask.Wait(50))
                    {
                        try
                        {
                            Application.DoEvents();

                        }
                        catch (Exception) 
                        {
                            // If DoEvents throws, the loop just waits one more slice and keeps
                            // pumping.
                            oTask.Wait(50);
                        }
                    }
                    // Closing the splash ends ShowDialog, which returns control to Load.
                    _splashScreen.Close();
                });
                _splashScreen.ShowDialog(this);
                

            }
            catch (Exception oError)
            {
                // Only exceptions raised while creating or showing the splash reach this handler;
                // the worker method catches its own errors.
                MessageBox.Show("Unable to load data from XML files." + "Error: " + oError.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //Method to use thread for loaddata from xml so that we can show splash screen
        private void loadDataFromXMLFiles()
        {
            try
            {
                // Both the table rows and the global user list are emptied first, so a reload does
                // not duplicate users.
                if (dtUersFromXMLFiles != null)
                {
                    dtUersFromXMLFiles.Rows.Clear();
                }
                if (GlobalItems.oUserData != null && GlobalItems.oUserData.Count > 0)
                {
                    GlobalItems.oUserData.Clear();
                }

                // Column 0 of Page2's validated table holds each file's path. Each file adds at
                // most one user, and a file that fails to parse adds none while the rest still
                // load.
                foreach (DataRow oRow in Page2_ValidateXMLFilesWithXSD.Default.dtValidatedXMLFile.Rows)
                {
                    string ofullPath = oRow[0].ToString().Trim();
                    ReadXMLDataToDataTable(ofullPath);
                }
                // Only alias, names, extension and template are shown in the grid; the full parsed
                // data stays in GlobalItems.oUserData for later pages.
                foreach (UserData ouser in GlobalItems.oUserData)
                {
                    DataRow oNewRow = dtUersFromXMLFiles.NewRow();
                    oNewRow["Alias"] = ouser.configuration.alias;
                    oNewRow["FirstName"] = ouser.configuration.first_name;
                    oNewRow["LastName"] = ouser.configuration.last_name;
                    oNewRow["Extension"] = ouser.configuration.extension;
                    oNewRow["UserTemplate"] = ouser.configuration.subscriber_template;

                    dtUersFromXMLFiles.Rows.Add(oNewRow);
                }
                // On the first fill the boolean column is added after the rows and moved to
                // ordinal 0, so it becomes grid column 0, which the click handlers test. Rows
                // already in the table get its default false, and on later reloads the column
                // already exists and new rows take that default.
                DataColumn oColumn = new DataColumn();
                oColumn.DataType = typeof(bool);
                oColumn.ColumnName = "selected";
                oColumn.DefaultValue = false;
                if (!dtUersFromXMLFiles.Columns.Contains("selected"))
                {
                    dtUersFromXMLFiles.Columns.Add(oColumn);
                    oColumn.SetOrdinal(0);
                }
                // Conflict marking must run after all rows exist, because each row is compared
                // against the whole table.
                DataValidation();
                // The worker task does not own the grid or labels, so binding and label
                // updates are posted to the UI thread, which runs them while Reload pumps
                // messages, and EndInvoke waits for them. Under Mono, Load runs before the
                // form records its thread, so InvokeRequired is false here and Invoke would
                // run the block on this worker thread.
                this.EndInvoke(this.BeginInvoke((MethodInvoker)delegate
                {
                    // Binding to a DataTable goes through its DefaultView, so this sort puts the
                    // grid rows in alias order.
                    dtUersFromXMLFiles.DefaultView.Sort = "Alias ASC";
                    dataGridUsersFromXMLFiles.DataSource = dtUersFromXMLFiles.DefaultView.Table;
                    // Headers are set after binding, because the grid generates its columns from
                    // the table only when the data source is assigned.
                    UpdateUsersInGrid();
                    lblRowsInGrid.Text = "Rows in grid: " + dataGridUsersFromXMLFiles.Rows.Count;

                    // The warning label and yellow swatch are shown only while at least one row is
                    // in conflict.
                    if (dtUersFromXMLFiles.Select("Status = 'Conflict'").Length > 0)
                    {
                        labelmessage.Visible = true;
                        pictureBox1.Visible = true;
                    }
                    else
                    {
                        labelmessage.Visible = false;
                        pictureBox1.Visible = false;
                    }
                }));
            }
            catch (Exception oException)
            {
                MessageBox.Show("Unable to read data from XML file." + "Error: " + oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Method to Validate data to find duplicate records based on Extension and Alias
        /// </summary>
        private void DataValidation()
        {
            try
            {
                // Each row's alias and extension are looked up across the whole table. When a
                // lookup returns more than one row, every returned row gets Status 'Conflict', and
                // rows never matched keep a DBNull Status. Because CaseSensitive is false, 'JDoe'
                // and 'jdoe' conflict, and so do two rows with extension '1001'.
                foreach (DataRow oRow in dtUersFromXMLFiles.Rows)
                {
                    string oAlias = oRow["Alias"].ToString();
                    // Single quotes are doubled so the value stays one string literal in the
                    // filter expression; O'Neil becomes Alias='O''Neil'.
                    DataRow[] oAliasrows = dtUersFromXMLFiles.Select("Alias='" + oAlias.Replace("'", "''") + "'");
                    if (oAliasrows.Length > 1)
                    {
                        foreach (DataRow oItem in oAliasrows)
                        {
                            oItem["Status"] = "Conflict";

                        }
                    }
                    string oExtension = oRow["Extension"].ToString();
                    DataRow[] oExtensions = dtUersFromXMLFiles.Select("Extension='" + oExtension.Replace("'", "''") + "'");
                    if (oExtensions.Length > 1)
                    {
                        foreach (DataRow oItem in oExtensions)
                        {
                            oItem["Status"] = "Conflict";

                        }
                    }

                }


            }
            catch (Exception oEx)
            {
                MessageBox.Show("Error will validating XML data. " + "Error: " + oEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        ///  read XML file with XMLDocument class and iterates the enitre xml file to splits the blocks as <configuration>
        ///  based on the splited values initialize the objects load them into the list of 
        /// </summary>
        /// <param name="oFullFile">Full physical path of selected document.</param>
        private void ReadXMLDataToDataTable(string oFullFile)
        {
            try
            {
                // Each file becomes one user: only the first configuration element and the first
                // speech element are used.
                XDocument oDoc = XDocument.Load(oFullFile);
                // These queries are lazy, so every First() call below re-runs the projection on
                // the first configuration element. Elements read with .Value directly (alias,
                // first_name, last_name, extension, subscriber_template, mwi, password) and at
                // least one paging element must exist. Otherwise the exception ends the parse in
                // the catch below and no user is added. Elements read through a string cast may be
                // absent and become empty.
                var QueryConfiguration = from EConfiguration in oDoc.Root.Descendants("configuration")
                                         select new
                                         {
                                             strAlias = EConfiguration.Element("alias").Value,

                                             strFirstName = String.IsNullOrEmpty(EConfiguration.Element("first_name").Value) ? string.Empty : EConfiguration.Element("first_name").Value,

                                             strLastName = String.IsNullOrEmpty(EConfiguration.Element("last_name").Value) ? string.Empty : EConfiguration.Element("last_name").Value,

                                             strExtension = EConfiguration.Element("extension").Value,

                                             strAttendantExtensions = String.IsNullOrEmpty((string)EConfiguration.Element("attendant-extension")) ? string.Empty : EConfiguration.Element("attendant-extension").Value,

                                             strDepartment = String.IsNullOrEmpty((string)EConfiguration.Element("department")) ? string.Empty : EConfiguration.Element("department").Value,

                                             strSubscriberTemplate = String.IsNullOrEmpty(EConfiguration.Element("subscriber_template").Value) ? string.Empty : EConfiguration.Element("subscriber_template").Value,

                                             strMWI = String.IsNullOrEmpty(EConfiguration.Element("mwi").Value) ? "No" : EConfiguration.Element("mwi").Value,

                                             strPager = from EPagingNumber in EConfiguration.Descendants("paging")
                                                        select new
                                                        {
                                                            // A paging element without pager_number yields an
                                                            // empty pager number.
                                                            strPagerNumber = String.IsNullOrEmpty((string)EPagingNumber.Element("pager_number")) ? string.Empty : EPagingNumber.Element("pager_number").Value
                                                        },

                                             strPassword = String.IsNullOrEmpty(EConfiguration.Element("password").Value) ? string.Empty : EConfiguration.Element("password").Value,

                                             strDistLists = String.IsNullOrEmpty((string)EConfiguration.Element("dist_lists")) ? "0" : "1"
                                         };

                // Speech needs a greetings element, since the first greetings entry is read
                // unconditionally. messages is flagged "1" only when its text content is
                // non-empty.
                var QuerySpeech = from ESpeech in oDoc.Root.Descendants("speech")
                                  select new
                                  {
                                      strNameAudioFile = String.IsNullOrEmpty((string)ESpeech.Element("name_audio_file")) ? string.Empty : ESpeech.Element("name_audio_file").Value,

                                      strGreeting = from EGreetings in ESpeech.Descendants("greetings")
                                                    select new
                                                    {
                                                        strGreetingDay = String.IsNullOrEmpty((string)EGreetings.Element("greeting_day")) ? string.Empty : EGreetings.Element("greeting_day").Value,
                                                        strGreetingNight = String.IsNullOrEmpty((string)EGreetings.Element("greeting_night")) ? string.Empty : EGreetings.Element("greeting_night").Value,
                                                        strGreetingHoliday = String.IsNullOrEmpty((string)EGreetings.Element("greeting_holiday")) ? string.Empty : EGreetings.Element("greeting_holiday").Value,
                                                        strGreetingBusy = String.IsNullOrEmpty((string)EGreetings.Element("greeting_busy")) ? string.Empty : EGreetings.Element("greeting_busy").Value
                                                    },
                                      strMessages = String.IsNullOrEmpty((string)ESpeech.Element("messages")) ? "0" : "1"
                                  };

                UserData oUserData = new UserData();
                oUserData.IsSelected = false;
                // The root's first attribute is taken as the user id, whatever its name, so a root
                // without attributes fails the parse.
                oUserData.id = oDoc.Root.FirstAttribute.Value;

                oUserData.configuration.alias = QueryConfiguration.First().strAlias;
                oUserData.configuration.first_name = QueryConfiguration.First().strFirstName;
                oUserData.configuration.last_name = QueryConfiguration.First().strLastName;
                oUserData.configuration.extension = QueryConfiguration.First().strExtension;
                oUserData.configuration.attendantextension = QueryConfiguration.First().strAttendantExtensions;
                oUserData.configuration.department = QueryConfiguration.First().strDepartment;
                oUserData.configuration.subscriber_template = QueryConfiguration.First().strSubscriberTemplate;
                // An empty mwi was already replaced by "No" in the query.
                oUserData.configuration.mwi = QueryConfiguration.First().strMWI;
                oUserData.configuration.paging.pager_number = QueryConfiguration.First().strPager.First().strPagerNumber;
                oUserData.configuration.password = QueryConfiguration.First().strPassword;

                // Distribution lists are read only when the dist_lists element has non-empty text;
                // the string cast joins the text of all its descendants.
                if (QueryConfiguration.First().strDistLists.Equals("1"))
                {
                    // Counted across the whole document, not only under configuration.
                    oUserData.configuration.Totaldist_lists = oDoc.Descendants("dist_list").Count();
                    List<XElement> oDistListElements = oDoc.Descendants("dist_list").ToList();
                    List<mailboxConfigurationDist_listCollection> oDist_ListCollection = new List<mailboxConfigurationDist_listCollection>();

                    // Each dist_list becomes its own collection holding that single list, so
                    // oDist_ListCollection gets one entry per dist_list element. The list's id and
                    // every dl_member's type come from their first attribute.
                    foreach (XElement Edist_list in oDistListElements)
                    {
                        mailboxConfigurationDist_list _oDist_list = new mailboxConfigurationDist_list();
                        mailboxConfigurationDist_listCollection oDist_List = new mailboxConfigurationDist_listCollection();
                        _oDist_list.id = Edist_list.FirstAttribute.Value;
                        mailboxConfigurationDist_listDL_memberCollection _oDL_member = new mailboxConfigurationDist_listDL_memberCollection();
                        List<XElement> ODl_list = Edist_list.Descendants("dl_member").ToList();

                        foreach (XElement EDL_Member in ODl_list)
                        {
                            mailboxConfigurationDist_listDl_member oDL_list = new mailboxConfigurationDist_listDl_member();
                            oDL_list.type = EDL_Member.FirstAttribute.Value;
                            oDL_list.Value = EDL_Member.Value;
                            _oDL_member.Add(oDL_list);
                        }



                        _oDist_list.dl_member = _oDL_member;
                        oDist_List.Add(_oDist_list);
                        oDist_ListCollection.Add(oDist_List);
                    }
                    oUserData.configuration.dist_lists = oDist_ListCollection;
                }

                oUserData.speech.name_audio_file = QuerySpeech.First().strNameAudioFile;

                oUserData.speech.greetings.greeting_day = QuerySpeech.First().strGreeting.First().strGreetingDay;
                oUserData.speech.greetings.greeting_night = QuerySpeech.First().strGreeting.First().strGreetingNight;
                oUserData.speech.greetings.greeting_holiday = QuerySpeech.First().strGreeting.First().strGreetingHoliday;
                oUserData.speech.greetings.greeting_busy = QuerySpeech.First().strGreeting.First().strGreetingBusy;

                if (QuerySpeech.First().strMessages.Equals("1"))
                {
                    List<XElement> OMessages = oDoc.Descendants("messages").ToList();
                    // The sibling count covers the whole document, and it sizes every main
                    // message's sibling collection, so each collection's capacity is at least what
                    // it can hold.
                    int iNoSibling = oDoc.Descendants("sibling").Count();
                    mailboxSpeechMessagesMain_messageCollection _oMain_msgCollection = new mailboxSpeechMessagesMain_messageCollection();


                    // main_message elements are gathered from under every messages element in the
                    // document.
                    foreach (XElement Imessages in OMessages.Descendants("main_message").ToList())
                    {
                        // Each main message gets a collection of its own siblings.
                        mailboxSpeechMessagesMain_messageSiblingsSiblingCollection oSiblingDataCollection = new mailboxSpeechMessagesMain_messageSiblingsSiblingCollection();
                        oSiblingDataCollection.Capacity = iNoSibling;
                        mailboxSpeechMessagesMain_message _oMainMessage = new mailboxSpeechMessagesMain_message();
                        // Convert.ToInt16 accepts only -32768 to 32767; an id such as 40000 throws
                        // OverflowException, and the catch below drops the whole file.
                        _oMainMessage.id = Convert.ToInt16(Imessages.FirstAttribute.Value);
                        // Each main_message must contain a message element; each child field of it
                        // is optional and stays unset when missing.
                        if (Imessages.Element("message").Element("sender") != null)
                        {
                            _oMainMessage.message.sender = String.IsNullOrEmpty(Imessages.Element("message").Element("sender").Value) ? string.Empty : Imessages.Element("message").Element("sender").Value;
                        }
                        if (Imessages.Element("message").Element("date_time") != null)
                        {
                            // An empty date_time is replaced by the current UTC time as text,
                            // while a missing date_time stays unset.
                            _oMainMessage.message.date_time = String.IsNullOrEmpty(Imessages.Element("message").Element("date_time").Value) ? System.DateTime.UtcNow.ToString() : Imessages.Element("message").Element("date_time").Value;
                        }
                        if (Imessages.Element("message").Element("is_played") != null)
                        {
                            _oMainMessage.message.is_played = String.IsNullOrEmpty(Imessages.Element("message").Element("is_played").Value) ? string.Empty : Imessages.Element("message").Element("is_played").Value;
                        }
                        if (Imessages.Element("message").Element("is_urgent") != null)
                        {
                            _oMainMessage.message.is_urgent = String.IsNullOrEmpty(Imessages.Element("message").Element("is_urgent").Value) ? string.Empty : Imessages.Element("message").Element("is_urgent").Value;
                        }
                        // A main message is kept only when it has a message_filename element;
                        // without it, its siblings are skipped as well.
                        if (Imessages.Element("message").Element("message_filename") != null)
                        {
                            _oMainMessage.message.message_filename = String.IsNullOrEmpty(Imessages.Element("message").Element("message_filename").Value) ? string.Empty : Imessages.Element("message").Element("message_filename").Value;

                            if (Imessages.Element("siblings") != null)
                            {
                                if (Imessages.Element("siblings").Descendants("sibling") != null)
                                {
                                    foreach (XElement Isibling in Imessages.Element("siblings").Descendants("sibling"))
                                    {
                                        mailboxSpeechMessagesMain_messageSiblingsSibling oSiblingData = new mailboxSpeechMessagesMain_messageSiblingsSibling();

                                        oSiblingData.id = Convert.ToInt16(Isibling.FirstAttribute.Value);

                                        if (Isibling.Element("message").Element("sender") != null)
                                        {
                                            oSiblingData.message.sender = String.IsNullOrEmpty(Isibling.Element("message").Element("sender").Value) ? string.Empty : Isibling.Element("message").Element("sender").Value;
                                        }
                                        if (Isibling.Element("message").Element("date_time") != null)
                                        {
                                            oSiblingData.message.date_time = String.IsNullOrEmpty(Isibling.Element("message").Element("date_time").Value) ? System.DateTime.UtcNow.ToString() : Isibling.Element("message").Element("date_time").Value;
                                        }
                                        if (Isibling.Element("message").Element("is_played") != null)
                                        {
                                            oSiblingData.message.is_played = String.IsNullOrEmpty(Isibling.Element("message").Element("is_played").Value) ? string.Empty : Isibling.Element("message").Element("is_played").Value;
                                        }
                                        if (Isibling.Element("message").Element("is_urgent") != null)
                                        {
                                            oSiblingData.message.is_urgent = String.IsNullOrEmpty(Isibling.Element("message").Element("is_urgent").Value) ? string.Empty : Isibling.Element("message").Element("is_urgent").Value;
                                        }
                                        if (Isibling.Element("message").Element("message_filename") != null)
                                        {
                                            oSiblingData.message.message_filename = String.IsNullOrEmpty(Isibling.Element("message").Element("message_filename").Value) ? string.Empty : Isibling.Element("message").Element("message_filename").Value;
                                            // Siblings, too, are kept only when they carry
                                            // message_filename; the others are read and then
                                            // dropped.
                                            oSiblingDataCollection.Add(oSiblingData);
                                        }
                                    }
                                    oSiblingDataCollection.SortByID();
                                }

                                // The siblings collection is attached only when a siblings element
                                // exists.
                                _oMainMessage.siblings = oSiblingDataCollection;
                            }

                            _oMain_msgCollection.Add(_oMainMessage);

                        }
                    }
                    _oMain_msgCollection.SortByID();

                    oUserData.speech.messages.main_message = _oMain_msgCollection;
                }
                // Reached only if nothing above threw, so a failing file contributes no user.
                GlobalItems.oUserData.Add(oUserData);

            }
            catch (Exception oException)
            {
                MessageBox.Show("Error will fetching data from XML file." + "Error: " + oException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Method to initialize datatable as per required coulmns in datagrid 
        /// </summary>
        private void InitializeDataTable()
        {
            try
            {
                // Case-insensitive comparison makes the alias and extension duplicate checks and
                // the Status filter ignore letter case.
                dtUersFromXMLFiles.CaseSensitive = false;
                dtUersFromXMLFiles.Columns.Add("Alias", typeof(string));
                dtUersFromXMLFiles.Columns.Add("FirstName", typeof(string));
                dtUersFromXMLFiles.Columns.Add("LastName", typeof(string));
                dtUersFromXMLFiles.Columns.Add("Extension", typeof(string));
                dtUersFromXMLFiles.Columns.Add("UserTemplate", typeof(string));
                dtUersFromXMLFiles.Columns.Add("Status", typeof(string));
            }
            catch (Exception oError)
            {
                MessageBox.Show("Error will initializing data table." + "Error: " + oError.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Method to update header name of datagrid
        /// </summary>
        private void UpdateUsersInGrid()
        {

            try
            {
               
                // The blank header leaves room for the select-all checkbox, which is moved 5
                // pixels in from the grid's top-left corner, over this header cell, and brought in
                // front of the grid.
                dataGridUsersFromXMLFiles.Columns["selected"].HeaderText = " ";
                dataGridUsersFromXMLFiles.Columns["FirstName"].HeaderText = "First Name";
                dataGridUsersFromXMLFiles.Columns["LastName"].HeaderText = "Last Name";
                dataGridUsersFromXMLFiles.Columns["UserTemplate"].HeaderText = "User Template";
                dataGridUsersFromXMLFiles.Columns["selected"].Frozen = true;
                dataGridUsersFromXMLFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                dataGridUsersFromXMLFiles.ColumnHeadersDefaultCellStyle.Font = new Font(dataGridUsersFromXMLFiles.Font, FontStyle.Bold);
                checkSelectAll.Top = dataGridUsersFromXMLFiles.Top + 5;
                checkSelectAll.Left = dataGridUsersFromXMLFiles.Left + 5;
                checkSelectAll.Visible = true;
                checkSelectAll.BringToFront();
                dataGridUsersFromXMLFiles.ForceResize();
            }
            catch (Exception)
            {
                MessageBox.Show("Error will updating data grid." ,"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Method to check and uncheck cell on selecting checkbox of grid header
        /// </summary>
        /// <param name="pCheck"></param>
        private void SetCheckBoxForAllUsers(bool pCheck)
        {
            this.Cursor = Cursors.WaitCursor;
            // The grid is unbound during the bulk update and then rebound. Rebinding regenerates
            // the columns, so UpdateUsersInGrid must run again to restore the header texts and the
            // checkbox position.
            dataGridUsersFromXMLFiles.DataSource = null;
            foreach (DataRow oRow in dtUersFromXMLFiles.Rows)
            {
                // Conflict rows are never ticked by select-all. Other rows hold DBNull Status,
                // which compares unequal to "Conflict", so they are set.
                if (!oRow["Status"].Equals("Conflict"))
                {
                    oRow["selected"] = pCheck;
                }
            }
            dataGridUsersFromXMLFiles.DataSource = dtUersFromXMLFiles;
            UpdateUsersInGrid();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Method to move to next page at conditon should satify, to make sure that atleast one record is checked
        /// </summary>
        /// <returns></returns>
        public override bool bOKToProceed()
        {
            // Selections are copied to GlobalItems.oUserData only when proceeding is allowed; on
            // false the page stays open and shows a prompt.
            bool bOKToProceed = false;
            if (IsAtLeastOneItemSelectedForRestore())
            {
                SetSelectedRecords();
                bOKToProceed = true;
            }
            else
            {
                MessageBox.Show("You must select atleast one subscriber before continue...", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
              
            }
            return bOKToProceed;

        }

        /// <summary>
        /// Method to get selected row of datagrid and asign oSelected flag to true
        /// </summary>
        public void SetSelectedRecords()
        {
            // Each grid row is matched to its UserData by exact, case-sensitive alias, and with
            // duplicate aliases FindIndex returns the first match. Every shown user's IsSelected
            // is overwritten, so rows unticked after an earlier visit are cleared as well.
            foreach (DataGridViewRow oRow in dataGridUsersFromXMLFiles.Rows)
            {
                string oAlias = oRow.Cells["Alias"].Value.ToString();
                int iUserIndex = GlobalItems.oUserData.FindIndex(x => x.configuration.alias.Equals(oAlias));

                if (oRow.Cells["selected"].Value.Equals(true))
                {
                    GlobalItems.oUserData[iUserIndex].IsSelected = true;
                }
                else
                {
                    GlobalItems.oUserData[iUserIndex].IsSelected = false;

                }
            }
        }

        /// <summary>
        /// Method to validate if it has atleast selected record to move on next page
        /// </summary>
        /// <returns></returns>
        public bool IsAtLeastOneItemSelectedForRestore()
        {
            // Scans the grid rows for a 'selected' cell holding true; an empty grid yields false.
            return dataGridUsersFromXMLFiles.Rows.Cast<DataGridViewRow>().Any(oRow => oRow.Cells["selected"].Value.Equals(true));
        }
    }
}
