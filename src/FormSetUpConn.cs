/*
 * Runs a dialog for keeping a list of named Snowflake connections and picking one to open. The
 * form loads the saved list into the list box. Selecting an entry copies its fields into the
 * editor. Editing any field re-enables Create or Update, which validates the fields, tests a live
 * connection, stores the password in the Windows credential store and saves the list. Connect
 * checks the licence for the account derived from the server, fetches the stored password, and
 * hands the connection back through MyConnectionString with DialogResult OK.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace PelnoDor
{
	public partial class FormSetUpConn : Form
	{
        /// <summary>
        /// In-memory copy of the saved connections, shared by every handler. The list box holds the
        /// names of its entries in the same order, so LoadConnStrings rebuilds both together.
        /// </summary>
        private ConnectionStrings connStrings = new ConnectionStrings();

        public FormSetUpConn()
		{
			InitializeComponent();
            // Must follow InitializeComponent because it recolours controls that only exist after
            // it runs.
            ConfigureDarkMode();
        }

		/// <summary>
		/// Property used to receive data from calling form
		/// </summary>
		public ConnectionString MyConnectionString { get; set; }
		/// <summary>
		/// Filled in by buttonConnect_Click only on the path that ends with DialogResult OK.
		/// </summary>
		public LicensingStatus MyLicenseStatus { get; set; }

        private void FormSetUpConn_Load(object sender, EventArgs e)
		{
            // The remembered name may be null or no longer in the list; LoadConnStrings then
            // selects the first entry.
            string defaultConnection = Config.GetString("DefaultConnectionString", null);
            LoadConnStrings(defaultConnection);
        }

		/// <summary>
		/// Fires when SSO is checked or cleared; switching between the radios raises this handler
		/// and the credentials one.
		/// </summary>
		private void radioButtonSSO_CheckedChanged(object sender, EventArgs e) {
			AuthenticationChanged();
            EnableCreate();
        }

		/// <summary>
		/// Under SSO only the username is needed, so it is prefilled with the current email when
		/// blank and the password box is disabled; credential login re-enables it.
		/// </summary>
		private void AuthenticationChanged() {
			if (radioSSO.Checked) {
				if (textUsername.Text.Equals("")) {
					textUsername.Text = Utils.currentEmail;
				}
				labelPassword.Enabled = false;
				textPassword.Enabled = false;
			} else {
				labelPassword.Enabled = true;
				textPassword.Enabled = true;
			}
			buttonCreateOrUpdate.Enabled = true;
		}

		/// <summary>
		/// Checks run in order and stop at the first failure: name, server, server suffix,
		/// authentication type, then username (SSO) or username plus password (credentials).
		/// </summary>
		private void buttonCreateOrUpdate_Click(object sender, EventArgs e) {
			if (string.IsNullOrWhiteSpace(textName.Text)) {
				MessageBox.Show("Please specify name.");
				return;
			}
			if (string.IsNullOrWhiteSpace(textServer.Text)) {
				MessageBox.Show("Please specify Snowflake Server.");
				return;
			}
			// Only a Yes answer accepts a server without the usual suffix; No or Cancel abandons
			// the save.
			if (!textServer.Text.Trim().EndsWith("snowflakecomputing.com") && MessageBox.Show("Snowflake Server does not finish with 'snowflakecomputing.com'. Confirm server?", "Confirmation required", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
			{
				return;
			}
			if (!radioSSO.Checked && !radioCredentials.Checked) {
				MessageBox.Show("Please specify Authentication Type.");
				return;
			}
			if (radioSSO.Checked == true && string.IsNullOrWhiteSpace(textUsername.Text)) {
				MessageBox.Show("Please specify Username.");
				return;
			}
			if (radioCredentials.Checked == true) {
				if (string.IsNullOrWhiteSpace(textUsername.Text) || string.IsNullOrWhiteSpace(textPassword.Text)) {
					MessageBox.Show("Please specify Username and Password.");
					return;
				}
			}
			ConnectionString connString = new ConnectionString();
			connString.Name = textName.Text.Trim();
			connString.Server = textServer.Text.Trim();
			connString.Database = textDatabase.Text.Trim();
			connString.Sso = radioSSO.Checked;
			connString.Username = textUsername.Text.Trim();
			// SSO connections and blank passwords store an empty password; otherwise the encrypted
			// form is used for both the test and the credential store.
			if (string.IsNullOrWhiteSpace(textPassword.Text) || connString.Sso) {
				connString.Password = "";
			} else {
				connString.Password = Cripto.Encrypt(textPassword.Text, "");
			}
			connString.Role = textRole.Text.Trim();
			connString.Warehouse = textWh.Text.Trim();

            // validate connection
            if (MessageBox.Show("The connection will be tested now. After a successful login the connection will be added to the list (or updated).", "Information", MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
                return;
            }
            string errorMessage = "";
            // Nothing is saved unless a real login succeeds.
            if (!TestConnection(connString, ref errorMessage)) {
                MessageBox.Show("Connection test failed: " + errorMessage, "Error");
                return;
            }

            // The password goes to the credential store keyed by connection name, and is then
            // nulled so the saved list never holds it.
            if (!connString.Sso) {
                // save password
                CredentialManager.SavePassword("d4s", "pelnodor.com", connString.Name, connString.Username, connString.Password);
            }
            // never export password
            connString.Password = null;

            // save connection
            int index = connStrings.connectionStrings.FindIndex((ConnectionString item) => item.Name == connString.Name);
            if (index >= 0) {
				connStrings.connectionStrings[index]=connString;
			} else {
				connStrings.connectionStrings.Add(connString);
			}
			connStrings.connectionStrings.Sort((ConnectionString x, ConnectionString y) => x.Name.CompareTo(y.Name));

			SaveConnStrings();
			// Reloading selects the saved entry, whose display calls DisableCreate, so Enter then
			// triggers Connect.
			LoadConnStrings(connString.Name);

			buttonConnect.Focus();
			MessageBox.Show("Connection succeeded. Click <Connect> to start using it.", "Information");
		}

        /// <summary>
        /// Opens and closes one test connection, returning false with the driver's message in
        /// errorMessage. The two templates with placeholders are handed to GetConnectionString: one
        /// uses an external-browser authenticator with a dummy password, the other a password
        /// placeholder.
        /// </summary>
        private bool TestConnection(ConnectionString connString, ref string errorMessage) {
            Cursor.Current = Cursors.WaitCursor;
            LicensingStatus licenseStatus = new LicensingStatus();
            licenseStatus.Ds1 = "Driver={SnowflakeDSIIDriver};Server=<server>;Database=<database>;warehouse=<warehouse>;role=<role>;authenticator=externalbrowser;uid=<username>;pwd=dummy";
            licenseStatus.Ds2 = "Driver={SnowflakeDSIIDriver};Server=<server>;Database=<database>;warehouse=<warehouse>;role=<role>;uid=<username>;pwd=<password>";
            SnowflakeConnection snowflakeConnection = new SnowflakeConnection(connString.GetConnectionString(licenseStatus), 120);
            bool connected = snowflakeConnection.Connect(ref errorMessage);
            // The wait cursor is reset before either outcome is returned.
            Cursor.Current = Cursors.Default;
            if (connected) {
                snowflakeConnection.Disconnect();
                return true;
            }
            return false;
        }

        private void SaveConnStrings()
		{
			connStrings.SaveConnStrings();
		}

		/// <summary>
		/// Reloads from storage, refills the list box and picks a selection. With entries A, B, C:
		/// "B" selects index 1, an unknown name or an empty argument selects index 0. An empty list
		/// disables Connect and Delete and leaves nothing selected.
		/// </summary>
		public void LoadConnStrings(string selectedConnection = "")
		{
			connStrings.LoadConnStrings("");
			listConnections.Items.Clear();
			foreach(ConnectionString connString in connStrings.connectionStrings) {
				listConnections.Items.Add(connString.Name);
			}
			if(listConnections.Items.Count == 0) {
				buttonConnect.Enabled = false;
				buttonDelete.Enabled = false;
				return;
			}			
			buttonConnect.Enabled = true;
			buttonDelete.Enabled = true;
			if (!string.IsNullOrEmpty(selectedConnection)) {
				int index = listConnections.Items.IndexOf(selectedConnection);
				// Setting SelectedIndex raises SelectedIndexChanged, which fills the editor
				// fields.
				listConnections.SelectedIndex=index >= 0 ? index : 0;
			} else {
				if (listConnections.Items.Count > 0) {
					listConnections.SelectedIndex = 0;
				}
			}
		}

		private void listConnections_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowSelectedConnection();
		}

		/// <summary>
		/// Copies the selected entry into the editor. The password box is cleared because the list
		/// never keeps passwords.
		/// </summary>
		private void ShowSelectedConnection()
		{
			if(listConnections.SelectedItem is null) {
				return;
			}
			ConnectionString currentConnString = connStrings.connectionStrings.Find((ConnectionString item) => item.Name == listConnections.SelectedItem.ToString());
			textName.Text = currentConnString.Name;
			textServer.Text = currentConnString.Server;
			textDatabase.Text = currentConnString.Database;
			// The radios are set before the username, so any email prefill from
			// AuthenticationChanged is overwritten by the stored username.
			radioSSO.Checked = currentConnString.Sso;
			radioCredentials.Checked = !currentConnString.Sso;
			textUsername.Text = currentConnString.Username;
			textPassword.Text = "";
			textRole.Text = currentConnString.Role;
			textWh.Text = currentConnString.Warehouse;

			// Each assignment above raised TextChanged or CheckedChanged and enabled Create, so
			// this must come last to leave it disabled.
			DisableCreate();
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			if(listConnections.SelectedItem == null) {
				return;
			}
			if (MessageBox.Show("Delete connection '" + listConnections.SelectedItem.ToString() + "'?", "Confirm action", MessageBoxButtons.YesNoCancel) == DialogResult.Yes) {
				// Removes the entry and its stored password by name, saves, then reloads with no
				// selection, so the first remaining entry is shown.
				connStrings.connectionStrings.Remove(connStrings.connectionStrings.Find((ConnectionString item) => item.Name == listConnections.SelectedItem.ToString()));
                CredentialManager.DeletePassword("d4s", "pelnodor.com", listConnections.SelectedItem.ToString());
                buttonCreateOrUpdate.Enabled = true;
				SaveConnStrings();
				LoadConnStrings();
			}
		}

        private void buttonConnect_Click(object sender, EventArgs e)
		{
			if(listConnections.SelectedItem == null) {
				return;
			}
            // The name is remembered as the default before any check, even if connecting then
            // fails.
            Config.SetString("DefaultConnectionString", listConnections.SelectedItem.ToString());
            ConnectionString selectedConnection = connStrings.connectionStrings.Find((ConnectionString item) => item.Name == listConnections.SelectedItem.ToString());

            Cursor.Current = Cursors.WaitCursor;
            string accountFromServer = Utils.GetAccountFromServer(selectedConnection.Server);
            if (string.IsNullOrWhiteSpace(accountFromServer)) {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Snowflake account could not be determined.", "Error");
                return;
            }
            // The licence is looked up by the account derived from the server and the connection's
            // username.
            MyLicenseStatus = LicensingStatus.GetLicenseStatus(accountFromServer, selectedConnection.Username);
            Cursor.Current = Cursors.Default;
            // validate license
            if (!string.IsNullOrEmpty(MyLicenseStatus.licenseMessage)) {
                MessageBox.Show(MyLicenseStatus.licenseMessage, "Information");
                if (MyLicenseStatus.licenseIsValid == false) {
                    return;
                }
            }
            if (!MyLicenseStatus.licenseIsValid) {
                MessageBox.Show("Could not retrieve licensing information.", "Error");
                return;
            }

            if (!selectedConnection.Sso) {
                // get password from windows credential store
                selectedConnection.Password = CredentialManager.ReadPassword("d4s", "pelnodor.com", selectedConnection.Name);
                if (string.IsNullOrEmpty(selectedConnection.Password)) {
                    MessageBox.Show("Credentials not found in Windows Credential Manager. Please re-enter the password for this connection and click 'Create or Update'.", "Error");
                    return;
                }
            }

            MyConnectionString = selectedConnection;
            DialogResult = DialogResult.OK;
			Close();
		}

        private void groupBox2_Enter(object sender, EventArgs e) {}

		private void buttonClearFields_Click(object sender, EventArgs e) { ClearFields(); }
		/// <summary>
		/// Both radios are cleared, so a new connection must pick an authentication type before
		/// Create or Update accepts it.
		/// </summary>
		private void ClearFields()
		{
			textName.Text = "";
			textServer.Text = "";
			textDatabase.Text = "";
			radioSSO.Checked = false;
			radioCredentials.Checked = false;
			textUsername.Text = "";
			textPassword.Text = "";
			textRole.Text = "";
			textWh.Text = "";
			textName.Focus();
		}

		/// <summary>
		/// While editing, Enter triggers Create or Update; DisableCreate points Enter back at
		/// Connect.
		/// </summary>
		private void EnableCreate() {
			buttonCreateOrUpdate.Enabled = true;
			this.AcceptButton = buttonCreateOrUpdate;
		}

		private void DisableCreate()
		{
			buttonCreateOrUpdate.Enabled = false;
			this.AcceptButton = buttonConnect;
		}

		private void textName_TextChanged(object sender, EventArgs e) { EnableCreate(); }
		private void textServer_TextChanged(object sender, EventArgs e) { EnableCreate(); }
		private void textDatabase_TextChanged(object sender, EventArgs e) { EnableCreate(); }
		private void textUsername_TextChanged(object sender, EventArgs e) { EnableCreate(); }
		private void textPassword_TextChanged(object sender, EventArgs e) { EnableCreate(); }
		private void textWh_TextChanged(object sender, EventArgs e) { EnableCreate(); }
		private void textRole_TextChanged(object sender, EventArgs e) { EnableCreate(); }

		private void radioCredentials_CheckedChanged(object sender, EventArgs e) {
			AuthenticationChanged();
            EnableCreate();
        }

		/// <summary>
		/// Double-clicking an entry follows the same path as the Connect button.
		/// </summary>
		private void listConnections_DoubleClick(object sender, EventArgs e) {
			buttonConnect_Click(sender, e);
		}

		private void labelLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			labelLink.LinkVisited = true;
			Utils.OpenWithDesktop(labelLink.Text);
		}

		/// <summary>
		/// Checks if Snowflake 64-bit ODBC driver is present
		/// </summary>
		/// <returns></returns>
		private bool IsSnowflakeDriverPresent()
		{
			string rk = "HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBCINST.INI\\ODBC Drivers";
			// A missing value returns the default "" and a missing key null, so only the exact text
			// "Installed" counts as present.
			object regVal = Microsoft.Win32.Registry.GetValue(rk, "SnowflakeDSIIDriver", "");
			// Only the exact value "Installed" counts as present; a missing value or key gives a
			// result that fails this comparison.
			if("Installed".Equals(regVal)) {
				return true;
			}

			return false;
		}

		private void FormSetUpConn_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so Escape closes the dialog from any focused control.
			if (e.KeyCode == Keys.Escape) {
				Close();
			}
		}

		private void FormSetUpConn_Shown(object sender, EventArgs e)
		{
			if (!IsSnowflakeDriverPresent()) {
				labelWarning.Visible = true;
				labelLink.Visible = true;
				// The client area is 528 high, while the warning starts at 524 and the link at 556
				// and is 31 high, so the form grows by 60 to show both.
				Height += 60;
				MessageBox.Show("Snowflake 64-bit ODBC driver could not be found. Use the link at the bottom of this form to download it.", "Warning");
			} else {
				labelWarning.Visible = false;
				labelLink.Visible = false;
			}
		}

		private void textServer_Leave(object sender, EventArgs e)
		{
			textServer.Text = textServer.Text.Replace("https://", "");
			if (textServer.Text.EndsWith("/")) {
				textServer.Text = textServer.Text.Substring(0, textServer.Text.Length-1);
			}
		}

		private void textWh_Leave(object sender, EventArgs e)
		{
			// The text is normalised through Utils.ConditionalUpper when focus leaves the field,
			// before Create or Update reads it; the database and role fields do the same.
			textWh.Text = Utils.ConditionalUpper(textWh.Text);
		}

		private void textRole_Leave(object sender, EventArgs e)
		{
			textRole.Text = Utils.ConditionalUpper(textRole.Text);
		}

		private void textDatabase_Leave(object sender, EventArgs e)
		{
			textDatabase.Text = Utils.ConditionalUpper(textDatabase.Text);
		}

		private void FormSetUpConn_KeyDown(object sender, KeyEventArgs e)
		{
			if( e.KeyCode == Keys.F1) {
				// F1 anywhere in the form opens the same help page as the help icon.
				Utils.InvokeHelp("connection.html");
			}
		}

		private void pictureHelp_Click(object sender, EventArgs e)
		{
			Utils.InvokeHelp("connection.html");
		}

        private void ConfigureDarkMode() {
            // The static flag is read once at construction, so a later change does not restyle an
            // open dialog.
            if (FormMain.darkMode) {
                BackColor = Color.DarkGray;
                listConnections.BackColor = Color.LightGray;
                textName.BackColor = Color.LightGray;
                textServer.BackColor = Color.LightGray;
                textUsername.BackColor = Color.LightGray;
                textPassword.BackColor = Color.LightGray;
                textWh.BackColor = Color.LightGray;
                textRole.BackColor = Color.LightGray;
                textDatabase.BackColor = Color.LightGray;
            }
        }

        private void textName_KeyDown(object sender, KeyEventArgs e) {
            // The OemPipe key press is swallowed, so that key types nothing into the name field.
            if (e.KeyCode == Keys.OemPipe) {
                e.SuppressKeyPress = true;
            }
        }
    }
}
