/*
 * Shows, as a wizard page, how each user picked for import relates to the users already on the
 * Unity Connection server, and stops the wizard from moving on while any row is in conflict. On
 * Load the page builds a DataTable with only string columns, one per TableColumnNames name.
 * ReloadData then shows a modal splash screen whose Shown handler runs BackgroundLoadData on a
 * worker task and keeps pumping UI messages. For each selected entry in GlobalItems.oUserData, the
 * worker sorts the user with ConflictsInConnectionDatabase, finds a template alias and adds a row
 * through AddUserToGrid. After the splash closes, the table is bound to the grid and its columns
 * are relabelled and hidden, and bOKToProceed blocks any conflicted row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cisco.Unity.Connection;
using Cisco.Utility;

namespace DordaRa
{
	public class Page5_ConflictResolutionSubscriber : FrmWizardPageBase
	{
		#region Default Instance

		public static Page5_ConflictResolutionSubscriber _defaultInstance;

		/// <summary>
		/// Creates the shared instance on first use and clears it when that form closes, so the
		/// next access after a close builds a new page.
		/// </summary>
		public static Page5_ConflictResolutionSubscriber Default
		{
			get
			{
				if (_defaultInstance == null)
				{
					_defaultInstance = new Page5_ConflictResolutionSubscriber();
					_defaultInstance.FormClosed += defaultInstance_FormClosed;
				}

				return _defaultInstance;
			}
		}

		private static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
		{
			_defaultInstance = null;
		}

		#endregion Default Instance

		/// <summary>
		/// Partition of the user template chosen on page 4. ReloadData sets it, and the extension
		/// conflict check searches that partition.
		/// </summary>
		public string _defaultPartitionObjectId;

		/// <summary>
		/// Holds the rows the grid shows. Its columns are created only in InitalizeDataTable, which
		/// must run before BackgroundLoadData writes rows.
		/// </summary>
		private DataTable dtUsersRecords;

		private IContainer components;
		private Label labelPageDescription;
		private Label lblRowsInGrid;
		private PictureBox pictureBox1;
		private PictureBox pictureBox2;
		private Label label1;
		private Label label2;
		private SplitContainer splitContainer1;
		public CustomDataGridView dataGridUsersToImport;

		public Page5_ConflictResolutionSubscriber()
		{
			InitializeComponent();

			// A page built directly still becomes the shared instance if none exists yet.
			if (_defaultInstance == null)
				_defaultInstance = this;
		}

		private void InitalizeDataTable()
		{
			if (dtUsersRecords == null)
			{
				dtUsersRecords = new DataTable();
			}
			else
			{
				dtUsersRecords.Clear();
			}

			// lookups in the table are case insensitive
			dtUsersRecords.CaseSensitive = false;

			// Column order follows the declaration order of TableColumnNames, so Alias is column
			// 0. The CellFormatting handler depends on that.
			foreach (var columnName in Enum.GetNames(typeof(TableColumnNames)))
			{
				dtUsersRecords.Columns.Add(columnName, typeof(string));
			}
		}

		private void ReloadData()
		{
			// The grid is unbound before the worker refills the table. Rows the task adds are not
			// displayed until the table is rebound below.
			dataGridUsersToImport.DataSource = null;

			String strUserTemplate = Page4_ChooseTemplates.Default.GetSubscriberTemplateObjectId;
			// Looks up the partition of the chosen template by its ObjectId.
			_defaultPartitionObjectId = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery
				("SELECT PartitionObjectID FROM vw_subscriberTemplate WHERE ObjectId=?", false, "", strUserTemplate);

			var frmSplashScreen = new Cisco.Utility.FrmSplashScreen();

			// The load starts only after the splash is on screen. The UI thread then waits in 50
			// ms steps, calling DoEvents between them, so the window keeps painting. This pumping
			// also lets the worker's BeginInvoke delegate run on this thread while the worker sits
			// in EndInvoke. Without it, the two threads would wait on each other.
			frmSplashScreen.Shown += delegate
			{
				var task = Task.Factory.StartNew(() => BackgroundLoadData(_defaultPartitionObjectId, strUserTemplate));

				while (!task.Wait(50))
				{
					Application.DoEvents();
				}

				// close the splash screen when the task is complete
				frmSplashScreen.Close();
			};

			//// show the dialog
			frmSplashScreen.ShowDialog(this);
			// ShowDialog returns only once the Shown handler has closed the splash, so by this
			// point the background load is finished.
			frmSplashScreen.Dispose();

			// switch the grid from the temp table to viewing connection users to see changes
			if (dtUsersRecords.Rows.Count > 0)
			{
				dtUsersRecords.DefaultView.Sort = "Alias ASC";
				dataGridUsersToImport.DataSource = dtUsersRecords.DefaultView.Table;

				// update the display status on frmProgress and its label, also enable next button
				lblRowsInGrid.Text = "Rows in grid: " + dataGridUsersToImport.Rows.Count;
				// Next stays disabled when no user was selected, because zero rows leaves it as
				// Load set it.
				buttonNext.Enabled = true;
				UpdateGridDisplay();
			}
		}

		/// <summary>
		/// Finds each column by its enum name, so renaming an enum member also renames the column
		/// this method must find.
		/// </summary>
		private void UpdateGridDisplay()
		{
			dataGridUsersToImport.Columns[TableColumnNames.DtmfAccessId.ToString()].HeaderText = "Extension";
			dataGridUsersToImport.Columns[TableColumnNames.Status.ToString()].HeaderText = "Status";
			dataGridUsersToImport.Columns[TableColumnNames.RemoteAlias.ToString()].HeaderText = "Remote Alias";
			dataGridUsersToImport.Columns[TableColumnNames.RemoteDtmfAccessId.ToString()].HeaderText = "Remote Extension";
			dataGridUsersToImport.Columns[TableColumnNames.UserTemplate.ToString()].HeaderText = "User Template";

			// make these columns visible
			dataGridUsersToImport.Columns[TableColumnNames.RemoteDtmfAccessId.ToString()].Visible = true;
			dataGridUsersToImport.Columns[TableColumnNames.RemoteAlias.ToString()].Visible = true;
			dataGridUsersToImport.Columns[TableColumnNames.UserTemplate.ToString()].Visible = true;

			// hide all these columns that just contain data
			dataGridUsersToImport.Columns[TableColumnNames.RemoteDisplayName.ToString()].Visible = false;
			dataGridUsersToImport.Columns[TableColumnNames.RemotePartitionObjectId.ToString()].Visible = false;
			dataGridUsersToImport.Columns[TableColumnNames.UserState.ToString()].Visible = false;
			dataGridUsersToImport.Columns[TableColumnNames.RemoteObjectId.ToString()].Visible = false;
			dataGridUsersToImport.Columns[TableColumnNames.UserTemplateStatus.ToString()].Visible = false;

			// make grid headers only as large as the text inside them
			dataGridUsersToImport.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridUsersToImport.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dataGridUsersToImport.AutoSize = true;
			dataGridUsersToImport.ColumnHeadersDefaultCellStyle.Font = new Font(dataGridUsersToImport.Font, FontStyle.Bold);

			// remove scroll bars by resizing the grid
			dataGridUsersToImport.ForceResize();
		}

		/// <summary>
		/// Runs on a worker task and only reads GlobalItems.oUserData. It adds one row for each
		/// user whose IsSelected is true and skips the rest.
		/// </summary>
		private void BackgroundLoadData(string pPartitionObjectId, string pUserTemplate)
		{
			dtUsersRecords.Clear();

			foreach (UserData pUser in GlobalItems.oUserData)
			{
				if (pUser.IsSelected.Equals(true))
				{
					string strOverwriteObjectId, strOverwriteDisplayName, strOverwriteAlias, strOverwriteExtension, strOverwritePartition;
					// Alias and extension are trimmed before the lookups. For a full match, the
					// out values describe the existing server user that would be overwritten.
					var matchType = ConflictsInConnectionDatabase(pUser.configuration.alias.Trim(),
																  pUser.configuration.extension.Trim(),
																  pPartitionObjectId, out string strOverwriteDescription,
																  out strOverwriteObjectId,
																  out strOverwriteDisplayName, out strOverwriteExtension,
																  out strOverwriteAlias, out strOverwritePartition);
					string strUserTemplateValue = string.Empty;
					string userTemplateStatus = string.Empty;

					string strUserTemplateName = pUser.configuration.subscriber_template.Trim();
					// The lookup lowercases both sides, so the user's own template name matches
					// regardless of case.
					string strTemplateQuery = "SELECT alias FROM vw_SubscriberTemplate WHERE fn_tolower(alias)=?";

					// check if the default template is available in current server
					string strFoundUserTemplate = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery
						(strTemplateQuery, true, "", strUserTemplateName.ToLower().Trim());

					// Decides the template source, which the row colour later shows. A template
					// that already exists under the user's own name is used and marked
					// "BackedUpDefaultTemplate". Otherwise the alias of the template chosen on
					// page 4 is fetched and marked "ConnectionUserTempalte".
					if (string.IsNullOrEmpty(strFoundUserTemplate) == true)
					{
						// not found on current server, so use the user chosen template
						// This method runs on a worker task, so the fallback query is
						// posted to the UI thread. The captured locals are written inside the
						// delegate, and EndInvoke returns only after it has run. (Under Mono,
						// Load runs before the form records its thread, so InvokeRequired is
						// false here.)
						EndInvoke(BeginInvoke(new MethodInvoker(() =>
						{
							strTemplateQuery = "SELECT alias FROM vw_SubscriberTemplate WHERE objectid=?";
							strUserTemplateValue = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery
								(strTemplateQuery, true, "", pUserTemplate.Trim());
						})));
						userTemplateStatus = "ConnectionUserTempalte";
					}
					else
					{
						strUserTemplateValue = strFoundUserTemplate; // just pass back the alias of the template
						userTemplateStatus = "BackedUpDefaultTemplate";
					}

					// Every selected user gets exactly one row, whatever its match type.
					AddUserToGrid(pUser.configuration.extension.Trim(), pUser.configuration.alias.Trim(), strUserTemplateValue, userTemplateStatus, strOverwriteObjectId, strOverwriteDisplayName, strOverwriteExtension, strOverwriteAlias, strOverwritePartition, strOverwriteDescription, matchType);
				}
			}
		}

		/// <summary> Check if this user already exists in database checks:
		/// 1.) Alias and DtmfAccessId match  (overwrite)
		/// 2.) Alias matches                 (conflict)
		/// 3.) DtmfAccessId matches          (conflict)
		/// 4.) 					no match  (create)
		/// </summary>
		/// <param name="pAlias"></param>
		/// <param name="pDtmfAccessId"></param>
		/// <param name="pPartitionObjectId"></param>
		/// <param name="pMatchDescription">Description of the conflict, if any</param>
		/// <param name="pOverwriteObjectId">Empty if no match. This will be the ObjectId of a user for overwrite.</param>
		/// <param name="pOverwriteDisplayName"></param>
		/// <param name="pOverwriteExtension"></param>
		/// <param name="pOverwriteAlias"></param>
		/// <param name="pOverwritePartition"></param>
		/// <returns></returns>
		private MatchType ConflictsInConnectionDatabase(string pAlias, string pDtmfAccessId, string pPartitionObjectId, out string pMatchDescription,
		                                                out string pOverwriteObjectId, out string pOverwriteDisplayName, out string pOverwriteExtension,
		                                                out string pOverwriteAlias, out string pOverwritePartition)
		{
			// All outputs start empty, so the conflict and no-match paths return empty overwrite
			// fields.
			pOverwriteObjectId = string.Empty;
			pOverwriteDisplayName = string.Empty;
			pOverwriteAlias = string.Empty;
			pOverwriteExtension = string.Empty;
			pOverwritePartition = string.Empty;
			pMatchDescription = string.Empty;

			DbFetchResult dbFetchResult;
			DataTable dtResultsTable;
			string strSqlQueryText;

			strSqlQueryText = "Select ObjectId, DisplayName, Alias, DTMFAccessId, PartitionObjectID from vw_Subscriber WHERE alias=? and DTMFAccessID=?";
			dbFetchResult = GlobalItems.CurrentConnectionServer.DatabaseFunctions.FillDataTableBlocking(strSqlQueryText, out dtResultsTable, false,
			                                                                                            pAlias, pDtmfAccessId);

			// When the lookup fails, the user is reported as a conflict. The logged error becomes
			// the row's status text, which keeps the import blocked.
			if (dbFetchResult.Successful == false)
			{
				pMatchDescription = string.Format("(error) checking for name conflict in ConflictsInConnectionDatabase on Page5_ConflictResoltionSubscribers.cs." +
				                                  "Alias={0}, error={1}", pAlias, dbFetchResult);
				Logger.Log(pMatchDescription);

				return MatchType.Conflict;
			}

			// Only exactly one alias-and-extension hit counts as an overwrite. Zero hits, or more
			// than one, fall through to the separate checks. For example, alias jsmith with
			// extension 1001 against an existing jsmith at 1001 gives FullMatch, while jsmith at
			// 2000 fails here and hits the alias check below.
			if (dtResultsTable.Rows.Count == 1)
			{
				// OVERWRITE - alias and extension match existing user, this is allowed because they will be updated
				pOverwriteExtension = dtResultsTable.Rows[0]["DTMFAccessId"].ToString();
				pOverwriteDisplayName = dtResultsTable.Rows[0]["DisplayName"].ToString();
				pOverwriteObjectId = dtResultsTable.Rows[0]["ObjectId"].ToString();
				pOverwriteAlias = dtResultsTable.Rows[0]["Alias"].ToString();
				pOverwritePartition = dtResultsTable.Rows[0]["PartitionObjectId"].ToString();

				return MatchType.FullMatch;
			}

			strSqlQueryText = "Select DisplayName, DTMFAccessID from vw_Subscriber WHERE Alias=?";
			string strExistingMatch = GlobalItems.CurrentConnectionServer.DatabaseFunctions.GetSingleValueFromQuery(strSqlQueryText, false, "", pAlias);

			// A non-empty result means some user already holds this alias, whatever its extension.
			if (strExistingMatch.Length > 0)
			{
				pMatchDescription = "Alias of a subscriber: " + strExistingMatch;
				return MatchType.Conflict;
			}
			else if (GlobalItems.CurrentConnectionServer.DatabaseFunctions.ExtensionExists(pDtmfAccessId, pPartitionObjectId, ref pMatchDescription))
			{
				pMatchDescription = "extension of " + pMatchDescription;
				return MatchType.Conflict;
			}
			else
			{
				return MatchType.NoMatch;
			}
		}

		/// <summary>
		/// Result of the server check. AddUserToGrid maps NoMatch to CreateNew, Conflict to
		/// Conflict, and FullMatch to OverwriteExisting.
		/// </summary>
		private enum MatchType
		{
			NoMatch,
			Conflict,
			FullMatch
		}

		/// <summary>
		/// Stored in each row's UserState column. bOKToProceed compares that cell's text with the
		/// name of Conflict.
		/// </summary>
		private enum RowState
		{
			Conflict = 1,
			CreateNew = 2,
			OverwriteExisting = 3
		}

		/// <summary>
		/// This will update the in memory grid, of users being considered for import, as well as the 'global' dataset for updating the database
		/// </summary>
		/// <param name="pDtmfAccessId"></param>
		/// <param name="pAlias"></param>
		/// <param name="pUserTemplate"></param>
		/// <param name="pUserTemplateStatus"></param>
		/// <param name="pConnectionObjectId"></param>
		/// <param name="pConnectionDisplayName"></param>
		/// <param name="pConnectionExtension"></param>
		/// <param name="pConnectionAlias"></param>
		/// <param name="pConnectionPartitionObjectId"></param>
		/// <param name="pOverwriteDescription"></param>
		/// <param name="pMatchType"></param>
		private void AddUserToGrid(string pDtmfAccessId, string pAlias, string pUserTemplate,
		                           string pUserTemplateStatus, string pConnectionObjectId,
		                           string pConnectionDisplayName,
		                           string pConnectionExtension, string pConnectionAlias, string pConnectionPartitionObjectId,
		                           string pOverwriteDescription, MatchType pMatchType)
		{
			// The row is added before its cells are filled, so a failure partway leaves a partly
			// filled row in the table. Exceptions are swallowed, and a debugger, if attached,
			// breaks here.
			try
			{
				var row = dtUsersRecords.Rows.Add();

				row[TableColumnNames.DtmfAccessId.ToString()] = pDtmfAccessId;
				row[TableColumnNames.Alias.ToString()] = pAlias;
				row[TableColumnNames.RemoteObjectId.ToString()] = pConnectionObjectId;
				row[TableColumnNames.RemoteDisplayName.ToString()] = pConnectionDisplayName;
				row[TableColumnNames.RemoteDtmfAccessId.ToString()] = pConnectionExtension;
				row[TableColumnNames.RemoteAlias.ToString()] = pConnectionAlias;
				row[TableColumnNames.RemotePartitionObjectId.ToString()] = pConnectionPartitionObjectId;
				row[TableColumnNames.UserTemplateStatus.ToString()] = pUserTemplateStatus;

				// Only a new user keeps the resolved template. Conflict rows leave UserTemplate
				// unset, and overwrite rows clear it.
				switch (pMatchType)
				{
					case MatchType.NoMatch:

						row[TableColumnNames.UserState.ToString()] = RowState.CreateNew;
						row[TableColumnNames.Status.ToString()] = "[CREATE NEW]";
						row[TableColumnNames.UserTemplate.ToString()] = pUserTemplate;
						break;

					case MatchType.Conflict:

						row[TableColumnNames.UserState.ToString()] = RowState.Conflict;
						row[TableColumnNames.Status.ToString()] = "[CONFLICT] " + pOverwriteDescription;
						break;

					case MatchType.FullMatch:

						row[TableColumnNames.UserState.ToString()] = RowState.OverwriteExisting;
						row[TableColumnNames.Status.ToString()] = "[OVER WRITE EXISTING] " + pOverwriteDescription;
						row[TableColumnNames.UserTemplate.ToString()] = string.Empty;
						break;
				}
			}
			catch (Exception)
			{
				if (Debugger.IsAttached)
				{
					Debugger.Break();
				}
			}
		}

		/// <summary>
		/// These names are both the DataTable column names and the keys the grid code uses to find
		/// columns.
		/// </summary>
		private enum TableColumnNames
		{
			Alias,
			DtmfAccessId,
			Status,
			UserState,
			UserTemplate,
			UserTemplateStatus,
			RemoteObjectId,
			RemotePartitionObjectId,
			RemoteDisplayName,
			RemoteAlias,
			RemoteDtmfAccessId
		}

		/// <summary>
		/// The order matters: the table must exist before ReloadData fills and binds it, and Next
		/// stays off until at least one row is loaded.
		/// </summary>
		private void Page5_ConflictResolutionSubscriber_Load(object sender, EventArgs e)
		{
			buttonNext.Enabled = false;
			formNext = Page6_SubscriberDoImport.Default;
			formPrev = Page4_ChooseTemplates.Default;

			labelTitle.Text = "User Import Status with Cisco Unity Connection";
			labelPageDescription.Text = "Here use can see the status of your selected users with respect to Cisco Unity Connection. User status will be " +
			                            "one of: Create_New, Conflict or Over_Write_Existing. Users with a status of 'Create_New' are going to be created on Cisco Unity Connection as a new user with " +
			                            "a mailbox, if any user has a status of 'Conflict' then you have to go back to the 'Select Users To Import' page and uncheck those conflicted users. " +
			                            " If the user with the alias and extension already exists in Connection they will marked “Over_Write_Existing” and tool will assuming you want to over write the corresponding subscriber on Cisco Unity Connection.";

			InitalizeDataTable();
			ReloadData();
		}

		/// <summary>
		/// Acts only on column 0, so each row's colour is set once rather than once per cell. White
		/// marks the fallback to the chosen template and light green marks a template found under
		/// the user's own name, matching the two legend boxes. A missing cell value lands in the
		/// catch and is only written to the console.
		/// </summary>
		private void dataGridUsersToImport_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				if (e.ColumnIndex == 0)
				{
					DataGridViewRow row = this.dataGridUsersToImport.Rows[e.RowIndex];
					if (row.Cells[TableColumnNames.UserTemplateStatus.ToString()].Value.ToString().Equals("ConnectionUserTempalte"))
					{
						row.DefaultCellStyle.BackColor = Color.White;
					}
					else
					{
						row.DefaultCellStyle.BackColor = Color.LightGreen;
					}
				}
			}
			catch (Exception x)
			{
				Console.WriteLine(x); 
			}
		}

		/// <summary>
		/// Stops at the first conflicted row, selects it and warns the user. An empty grid passes.
		/// </summary>
		public override bool bOKToProceed()
		{
			// check grid for data problems
			foreach (DataGridViewRow gridRow in dataGridUsersToImport.Rows)
			{
				/// We should not allow importing users which have same Alias in Connection database.
				if (gridRow.Cells["UserState"].Value.ToString().Equals(RowState.Conflict.ToString()))
				{
					dataGridUsersToImport.CurrentCell = gridRow.Cells[0];
					MessageBox.Show("You can't continue with conflicted users, you have to uncheck them before proceeding...",
					                "Conflict!!!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}

			return true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Places the grid in the upper panel of a horizontal split, and the row count and colour
		/// legend in the lower panel. It also wires the Load and CellFormatting handlers that drive
		/// this page.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			this.labelPageDescription = new Label();
			this.lblRowsInGrid = new Label();
			this.pictureBox1 = new PictureBox();
			this.pictureBox2 = new PictureBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.splitContainer1 = new SplitContainer();
			this.dataGridUsersToImport = new CustomDataGridView();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			((ISupportInitialize)(this.pictureBox2)).BeginInit();
			((ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((ISupportInitialize)(this.dataGridUsersToImport)).BeginInit();
			this.SuspendLayout();
			// 
			// labelPageDescription
			// 
			this.labelPageDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelPageDescription.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.labelPageDescription.Location = new Point(4, 55);
			this.labelPageDescription.Name = "labelPageDescription";
			this.labelPageDescription.Size = new Size(738, 66);
			this.labelPageDescription.TabIndex = 0;
			this.labelPageDescription.Text = "Page description...";
			// 
			// lblRowsInGrid
			// 
			this.lblRowsInGrid.AutoSize = true;
			this.lblRowsInGrid.Location = new Point(6, 10);
			this.lblRowsInGrid.Name = "lblRowsInGrid";
			this.lblRowsInGrid.Size = new Size(77, 13);
			this.lblRowsInGrid.TabIndex = 0;
			this.lblRowsInGrid.Text = "Rows in grid: 0";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.pictureBox1.BackColor = Color.FromArgb(128, 255, 128);
			this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox1.Location = new Point(440, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(17, 11);
			this.pictureBox1.TabIndex = 8;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.pictureBox2.BackColor = Color.White;
			this.pictureBox2.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox2.Location = new Point(605, 9);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new Size(17, 11);
			this.pictureBox2.TabIndex = 9;
			this.pictureBox2.TabStop = false;
			// 
			// label1
			// 
			this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(463, 9);
			this.label1.Name = "label1";
			this.label1.Size = new Size(125, 13);
			this.label1.TabIndex = 10;
			this.label1.Text = "Using xml user's template";
			// 
			// label2
			// 
			this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(627, 9);
			this.label2.Name = "label2";
			this.label2.Size = new Size(112, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "Using default template";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.splitContainer1.Location = new Point(0, 124);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.dataGridUsersToImport);
			this.splitContainer1.Panel2.Controls.Add(this.label1);
			this.splitContainer1.Panel2.Controls.Add(this.lblRowsInGrid);
			this.splitContainer1.Panel2.Controls.Add(this.pictureBox1);
			this.splitContainer1.Panel2.Controls.Add(this.label2);
			this.splitContainer1.Panel2.Controls.Add(this.pictureBox2);
			this.splitContainer1.Size = new Size(747, 279);
			this.splitContainer1.SplitterDistance = 244;
			this.splitContainer1.TabIndex = 0;
			this.splitContainer1.TabStop = false;
			// 
			// dataGridUsersToImport
			// 
			this.dataGridUsersToImport.AllowUserToAddRows = false;
			this.dataGridUsersToImport.AllowUserToDeleteRows = false;
			this.dataGridUsersToImport.AllowUserToResizeColumns = false;
			this.dataGridUsersToImport.AllowUserToResizeRows = false;
			this.dataGridUsersToImport.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dataGridUsersToImport.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridUsersToImport.BackgroundColor = SystemColors.ControlDark;
			this.dataGridUsersToImport.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Control;
			dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			this.dataGridUsersToImport.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridUsersToImport.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridUsersToImport.Cursor = Cursors.Default;
			this.dataGridUsersToImport.EditMode = DataGridViewEditMode.EditProgrammatically;
			this.dataGridUsersToImport.Location = new Point(4, 0);
			this.dataGridUsersToImport.MultiSelect = false;
			this.dataGridUsersToImport.Name = "dataGridUsersToImport";
			this.dataGridUsersToImport.ReadOnly = true;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Control;
			dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.ActiveCaption;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			this.dataGridUsersToImport.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridUsersToImport.RowHeadersVisible = false;
			dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
			this.dataGridUsersToImport.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridUsersToImport.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridUsersToImport.ShowEditingIcon = false;
			this.dataGridUsersToImport.Size = new Size(739, 244);
			this.dataGridUsersToImport.StandardTab = true;
			this.dataGridUsersToImport.TabIndex = 2;
			this.dataGridUsersToImport.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridUsersToImport_CellFormatting);
			// 
			// Page5_ConflictResolutionSubscriber
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(745, 458);
			this.Controls.Add(this.labelPageDescription);
			this.Controls.Add(this.splitContainer1);
			this.MaximizeBox = true;
			this.MaximumSize = new Size(0, 0);
			this.Name = "Page5_ConflictResolutionSubscriber";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "User Import Status with Cisco Unity Connection";
			this.Load += new EventHandler(this.Page5_ConflictResolutionSubscriber_Load);
			this.Controls.SetChildIndex(this.splitContainer1, 0);
			this.Controls.SetChildIndex(this.labelPageDescription, 0);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			((ISupportInitialize)(this.pictureBox2)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((ISupportInitialize)(this.dataGridUsersToImport)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
