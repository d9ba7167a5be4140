/*
 * Runs a step-by-step dialog for managing subscriptions. An email search returns a count, a pin
 * then unlocks the list of subscriptions, and selecting a row loads that subscription's details
 * into tabs chosen by its role and type. Edits on those tabs live only in the controls until Save,
 * which rebuilds the shared sPayload from them, sends it through
 * Subscription.ConfigureSubscription and repeats the pin step to refresh the list. The enabled
 * state of panelActions doubles as the unsaved-changes flag: FlagDirty sets it and locks the grid,
 * and start over, discard and closing consult it before dropping edits. Tab pages are detached and
 * re-added per row rather than hidden. The email and pin typed in the first steps are resent with
 * each later server call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PelnoDor
{
  public partial class FormManageSubscription : Form
  {
    /// <summary>
    /// These hold the same page instances as the designer fields. LoadRow re-adds them after
    /// ClearAndHideSubscriptionDetails has removed every page from tabSubscriptions.
    /// </summary>
    TabPage savedTabAdmins;
    TabPage savedTabAccounts;
    TabPage savedTabDomains;
    TabPage savedTabConnections;
    TabPage savedTabEmailAddress;
    TabPage savedTabMyAccounts;
    TabPage savedTabContact;
    TabPage savedTabAdoption;

    /// <summary>
    /// Filled only for an admin row whose company name starts with "[TBC]", to prefill the Contact
    /// Information tab.
    /// </summary>
    Customer customer;
    /// <summary>
    /// Details of the selected subscription. Its Max limits cap the add buttons and its Type picks
    /// the save path in buttonSave_Click. It is replaced by an empty Subscription whenever the
    /// details are cleared.
    /// </summary>
    Subscription subscription;
    /// <summary>
    /// Carries SubscriptionId and SubscriberRole from the selected row to the later save, billing
    /// and customer calls. The save methods fill its Email, Pin and Configuration just before
    /// sending.
    /// </summary>
    SubscriptionPayload sPayload = new SubscriptionPayload();
    /// <summary>
    /// Reused by the SSO import, which reloads it on each click.
    /// </summary>
    ConnectionStrings connStrings = new ConnectionStrings();

    public FormManageSubscription()
    {
      InitializeComponent();
      // Runs after InitializeComponent because it recolors controls that the designer code
      // creates.
      ConfigureDarkMode();
    }

    /// <summary>
    /// Runs once when the form loads, while the tab control still holds all eight pages added by
    /// the designer.
    /// </summary>
    private void FormManageSubscription_Load(object sender, EventArgs e)
    {
      // Save the tabs so they can be restored later on
      savedTabAdmins = tabAdmins;
      savedTabAccounts = tabAccounts;
      savedTabDomains = tabDomains;
      savedTabConnections = tabConnections;
      savedTabEmailAddress = tabEmailAddress;
      savedTabMyAccounts = tabMyAccounts;
      savedTabContact = tabContact;
      savedTabAdoption = tabAdoption;
    }

    private void buttonSearch_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      // The pin is empty, so this first call only learns how many subscriptions the email manages.
      // An error message aborts before any group is shown.
      ManagedSubscriptions m = Subscription.GetManagedListCount(textBoxEmail.Text, "");
      if (!String.IsNullOrEmpty(m.ErrorMessage))
      {
        Cursor.Current = Cursors.Default;
        MessageBox.Show(m.ErrorMessage);
        return;
      }

      // A count of 1 shows "1 entry found" and a count of 3 shows "3 entries found". The entries
      // group is shown even for 0 so the user sees the miss.
      labelCount.Text = m.SubscriptionCount.ToString() + (m.SubscriptionCount == 1 ? " entry found" : " entries found");
      groupEntries.Visible = true;
      // Only a non-zero count locks the email box and reveals start over and the pin step. With 0,
      // the user can edit the email and search again.
      if (m.SubscriptionCount > 0)
      {
        groupEmail.Enabled = false;
        groupStart.Visible = true;
        groupPin.Visible = true;
        textBoxPin.Focus();
      }
      Cursor.Current = Cursors.Default;
    }

    private void buttonSendPin_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      // GeneratePin returns a success flag. Either way, focus goes back to the pin box so the user
      // can type what arrives.
      if (Subscription.GeneratePin(textBoxEmail.Text))
      {
        MessageBox.Show("A new pin was generated and sent to your email address. If it doesn't arrive in a couple of minutes please check your Spam folder.");
      }
      else
      {
        MessageBox.Show("Error generating a new pin. Please send us an email to 'info@vendor.example'.");
      }
      Cursor.Current = Cursors.Default;
      textBoxPin.Focus();
    }

    private void textBoxEmail_Enter(object sender, EventArgs e)
    {
      // Points the Enter key at the button that matches the focused box. The other _Enter handlers
      // that set AcceptButton do the same for their boxes.
      this.AcceptButton = buttonSearch;
    }

    private void textBoxPin_Enter(object sender, EventArgs e)
    {
      this.AcceptButton = buttonPinOK;
    }

    private void buttonPinOK_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      // The trimmed pin is written back so that later calls, which read textBoxPin.Text directly,
      // send the same value. A pin shorter than five characters is ignored without a message.
      textBoxPin.Text = textBoxPin.Text.Trim();
      if (textBoxPin.Text.Length < 5)
      {
        return;
      }

      // This is the same call as the search, but with the pin. On success it returns the
      // subscription list that is bound to the grid below.
      ManagedSubscriptions m = Subscription.GetManagedListCount(textBoxEmail.Text, textBoxPin.Text);

      if (!String.IsNullOrEmpty(m.ErrorMessage))
      {
        MessageBox.Show(m.ErrorMessage);
        return;

      }

      // Locking the count and pin groups keeps the email and pin that later calls resend fixed
      // until start over. Save and customer save call this handler again with null arguments to
      // refetch the list.
      groupEntries.Enabled = false;
      groupPin.Enabled = false;
      groupSubscriptions.Visible = true;
      dataGridSubscriptions.DataSource = m.Subscriptions;
      dataGridSubscriptions.Focus();
      Cursor.Current = Cursors.Default;
    }

    private void buttonStartOver_Click(object sender, EventArgs e)
    {
      // A confirmation is asked only when there are unsaved edits.
      if (IsDirty() && 
        MessageBox.Show("Discard changes & start over?", "Confirm action", MessageBoxButtons.YesNo) != DialogResult.Yes)
      {
        return;
      }
      groupEntries.Visible = false;
      groupEntries.Enabled = true;
      labelCount.Text = "0 entries found";
      groupPin.Visible = false;
      groupPin.Enabled = true;
      textBoxPin.Text = "";
      groupSubscriptions.Visible = false;
      // The data source is cleared before Rows.Clear because WinForms does not allow clearing the
      // rows of a data-bound grid.
      dataGridSubscriptions.DataSource = null;
      dataGridSubscriptions.Rows.Clear();
      ClearAndHideSubscriptionDetails();
      groupEmail.Enabled = true;
      textBoxEmail.Text = "";
      textBoxEmail.Focus();
      groupStart.Visible = false;
    }

    /// <summary>
    /// Returns the details area to its empty state. It hides the tab control and actions, empties
    /// every list and box, resets the descriptions to zero limits and the adoption options to their
    /// defaults, and detaches all eight tab pages.
    /// </summary>
    private void ClearAndHideSubscriptionDetails()
    {
      tabSubscriptions.Visible = false;
      panelActions.Visible = false;
      buttonManageBilling.Visible = false;
      labelCompanyAndRole.Visible = false;
      labelCompanyAndRole.Text = "";
      textCorpAdmin.Text = "";
      textCorpAdminDesc.Text = GetAdminDesc(0);
      listCorpAdmins.Items.Clear();
      textCorpAccount.Text = "";
      textCorpAccountDesc.Text = GetAccountDesc(0);
      listCorpAccounts.Items.Clear();
      listCorpConnections.Items.Clear();
      textConsDomain.Text = "";
      textConsDomainDesc.Text = GetDomainDesc(0,0);
      listConsDomains.Items.Clear();
      textMemberAccount.Text = "";
      textMemberUser.Text = "";
      textMemberUsernamesDesc.Text = GetMemberUsernamesDesc(0,0);
      listMemberUsernames.Items.Clear();
      textIndividualEmailAddress.Text = "";
      // The radio handlers run the report only when a button becomes checked, so unchecking them
      // here loads nothing. Setting the two group-by boxes back to checked raises their handlers,
      // which run ExecuteReport, if either had been unchecked.
      radioDay.Checked = false;
      radioWeek.Checked = false;
      radioMonth.Checked = false;
      radioYear.Checked = false;
      checkUsername.Checked = true;
      checkAccount.Checked = true;
      labelAdoptionCount.Text = "Count: 0";
      dataGridAdoption.DataSource = null;
      dataGridAdoption.Rows.Clear();
      // Pages are removed rather than hidden. LoadRow adds back only those that apply to the
      // selected row, in the order it adds them.
      tabSubscriptions.TabPages.Remove(tabAdmins);
      tabSubscriptions.TabPages.Remove(tabAccounts);
      tabSubscriptions.TabPages.Remove(tabDomains);
      tabSubscriptions.TabPages.Remove(tabConnections);
      tabSubscriptions.TabPages.Remove(tabEmailAddress);
      tabSubscriptions.TabPages.Remove(tabMyAccounts);
      tabSubscriptions.TabPages.Remove(tabAdoption);
      tabSubscriptions.TabPages.Remove(tabContact);
      // This comes after the text resets because clearing textIndividualEmailAddress raises its
      // TextChanged handler, which marks the form dirty.
      FlagDirty(false);
      // Fresh objects drop the previous row's limits and payload. LoadRow then sets the ID and
      // role on the new payload.
      subscription = new Subscription();
      sPayload = new SubscriptionPayload();
    }

    private string GetAdminDesc(int value)
    {
      return string.Format("Admin Email Addresses can manage the subscription. This subscription supports up to {0} administrators. Only use email addresses that belong to your organization.", value); 
    }

    private string GetAccountDesc(int value)
    {
      return string.Format("By adding a Snowflake account you are granting usage of PelnoDor to users connecting to that account. Include up to {0} accounts managed by your organization.", value);
    }

    /// <summary>
    /// The arguments are placed in reverse: numberOfUsernames fills {0} and numberOfDomains fills
    /// {1}. LoadRow passes the domain limit first, so limits of 5 domains and 3 usernames read "up
    /// to 3 combinations ... up to 5 email domains".
    /// </summary>
    private string GetDomainDesc(int numberOfDomains, int numberOfUsernames)
    {
      return string.Format("User email domains grant each of your consultants access to add up to {0} combinations of third-party accounts & usernames for them. Include up to {1} email domains managed by your organization.", numberOfUsernames, numberOfDomains);
    }

    private string GetMemberUsernamesDesc(int numberOfUsernames, int numberPerAccount)
    {
      return string.Format("Adding a new combination of Snowflake account + username will grant you access to use PelnoDor on that account with that username.You can add up to {0} combinations, but for each account you can up to {1} users.Only add users that belong to you.", numberOfUsernames, numberPerAccount);
    }

    /// <summary>
    /// Every row the grid enters, whether by mouse or keyboard, reloads its details from the server
    /// through LoadRow.
    /// </summary>
    private void dataGridSubscriptions_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
      LoadRow(e.RowIndex);
    }

    // Load selected subscription(row) into detail screens
    private void LoadRow(int row)
    {
      // Clearing first detaches all tab pages and replaces sPayload, so the ID and role set next
      // land on a fresh payload.
      ClearAndHideSubscriptionDetails();
      // The columns are read by name, so the list bound in buttonPinOK_Click must include ID,
      // SUBSCRIBER_ROLE, CUSTOMER_NAME and SUBSCRIPTION_TYPE.
      sPayload.SubscriptionId = dataGridSubscriptions["ID", row].Value.ToString();
      sPayload.SubscriberRole = dataGridSubscriptions["SUBSCRIBER_ROLE", row].Value.ToString();

      string companyName = dataGridSubscriptions["CUSTOMER_NAME", row].Value.ToString();
      string subscriptionType = dataGridSubscriptions["SUBSCRIPTION_TYPE", row].Value.ToString();
      // An admin row whose company name starts with "[TBC]" gets only the Contact Information tab,
      // prefilled from GetCustomerDetails. The regular subscription tabs stay hidden on this path.
      if (companyName.StartsWith("[TBC]") && sPayload.SubscriberRole.Equals("ADMIN"))
      {
        Cursor.Current = Cursors.WaitCursor;
        customer = Subscription.GetCustomerDetails(sPayload.SubscriptionId, textBoxEmail.Text, textBoxPin.Text, sPayload.SubscriberRole);
        Cursor.Current = Cursors.Default;

        if (!String.IsNullOrEmpty(customer.ErrorMessage))
        {
          MessageBox.Show(customer.ErrorMessage + "Please report it to info@vendor.example .", "Error");
          return;
        }

        // The marker is stripped for display, so "[TBC] Example Ltd" appears as "Example Ltd" and
        // is saved in that form by buttonSaveCustomer_Click.
        textBoxCustomer.Text = customer.CustomerName.Replace("[TBC]","").Trim();
        textBoxAddressLine1.Text = customer.AddressLine1;
        textBoxAddressLine2.Text = customer.AddressLine2;
        textBoxCity.Text = customer.City;
        textBoxRegion.Text = customer.Region;
        textBoxPostal.Text = customer.PostalCode;
        textBoxCountry.Text = customer.Country;
        textBoxContactPerson.Text = customer.ContactName;
        textBoxContactEmailAddress.Text = customer.EmailAddress;

        tabSubscriptions.TabPages.Add(savedTabContact);
        // firstTime is true, so the Save/Discard panel and the billing button stay hidden; this
        // tab has its own Save button.
        ShowSubscription(true, false);
        textBoxCustomer.Focus();
        return;
      }

      // Builds "<company> (<type>)  - <role>", with the type and role each passed through
      // Utils.GetCamelWord.
      labelCompanyAndRole.Text = companyName + " (" + Utils.GetCamelWord(subscriptionType) + ")  - " + Utils.GetCamelWord(sPayload.SubscriberRole);
      Cursor.Current = Cursors.WaitCursor;
      subscription = Subscription.GetSubscriptionDetails(sPayload.SubscriptionId, textBoxEmail.Text, textBoxPin.Text, sPayload.SubscriberRole);
      Cursor.Current = Cursors.Default;

      // An empty customer name is the only failure check on this result. When it fails, the tabs
      // stay detached and hidden.
      if (String.IsNullOrEmpty(subscription.CustomerName))
      {
        MessageBox.Show("Cannot find subscription.", "Error");
        return;
      }

      // Admins of COMPANY, CONSULTING or SNOWFLAKE subscriptions get the corporate tabs and return
      // early. Every other combination falls through to the My Accounts check.
      if (sPayload.SubscriberRole.Equals("ADMIN"))
      {
        if (subscriptionType.Equals("COMPANY") ||
          subscriptionType.Equals("CONSULTING") ||
          subscriptionType.Equals("SNOWFLAKE"))
        {
          tabSubscriptions.TabPages.Add(savedTabAdmins);
          tabSubscriptions.TabPages.Add(savedTabAccounts);

          // Populate admins
          textCorpAdminDesc.Text = GetAdminDesc(subscription.MaxAdminEmails);

          if (!String.IsNullOrEmpty(subscription.Configuration.AdminEmails))
          {
            foreach (string adminEmail in subscription.Configuration.AdminEmails.Split(','))
            {
              listCorpAdmins.Items.Add(adminEmail.Replace("#", ""));
            };
          }

          // Populate corporate accounts
          textCorpAccountDesc.Text = GetAccountDesc(subscription.MaxCorpLicenses);

          // ManagedAccounts is a list, unlike the '#'-wrapped strings used for emails and domains.
          foreach (string account in subscription.Configuration.ManagedAccounts)
          {
            listCorpAccounts.Items.Add(account);
          }

          // Populate managed domains
          if (subscriptionType.Equals("CONSULTING") || subscriptionType.Equals("SNOWFLAKE"))
          {
            // Domains apply only to CONSULTING and SNOWFLAKE. A COMPANY admin never sees this tab,
            // and CorpSave then sends an empty domain string from the cleared list.
            tabSubscriptions.TabPages.Add(savedTabDomains);
            textConsDomainDesc.Text = GetDomainDesc(subscription.MaxManagedEmailsDomains, subscription.MaxUsersPerMember);

            if (!String.IsNullOrEmpty(subscription.Configuration.ManagedEmailDomains))
            {
              foreach (string domain in subscription.Configuration.ManagedEmailDomains.Split(','))
              {
                listConsDomains.Items.Add(domain.Replace("#", ""));
              }
            }
          }

          // Populate SSO connections
          tabSubscriptions.TabPages.Add(savedTabConnections);
          // Each connection becomes one "Name | Domain | Server | Warehouse | Role | DbName" line.
          // CorpSave splits it back on '|' into the same six fields.
          foreach (SubscriptionSsoConnection conn in subscription.Configuration.SubscriptionConnections)
          {
            listCorpConnections.Items.Add(
              conn.Name + " | " +
              conn.Domain + " | " +
              conn.Server + " | " +
              conn.Warehouse + " | " +
              conn.Role + " | " +
              conn.DbName);
          }

          if (subscription.IsSuperAdmin)
          {
            // The Adoption tab is added only for super admins, and after the other pages, so it
            // stays last.
            tabSubscriptions.TabPages.Add(savedTabAdoption);
          }

          FlagDirty(false);
          ShowSubscription(false, true);
          return;
        }
      }

      // My Accounts Tab
      if (sPayload.SubscriberRole.Equals("MEMBER") && subscriptionType.Equals("CONSULTING") ||
          sPayload.SubscriberRole.Equals("MEMBER") && subscriptionType.Equals("SNOWFLAKE") ||
          sPayload.SubscriberRole.Equals("ADMIN") && subscriptionType.Equals("INDIVIDUAL"))
      {
        // This is reached by MEMBER rows of CONSULTING or SNOWFLAKE and by ADMIN rows of
        // INDIVIDUAL; any other combination adds no page and leaves the details hidden. Entries
        // are shown as "account / username", the form that MemberSave splits at the first '/'.
        tabSubscriptions.TabPages.Add(savedTabMyAccounts);
        textMemberUsernamesDesc.Text = GetMemberUsernamesDesc(subscription.MaxUsersPerMember,subscription.MaxUsersPerAccountMember);
        foreach (ManagedUsername username in subscription.Configuration.ManagedUsernames)
        {
          listMemberUsernames.Items.Add(username.Account + " / " + username.Username);
        }

        // Email Address Tab
        if (subscriptionType.Equals("INDIVIDUAL"))
        {
          tabSubscriptions.TabPages.Add(savedTabEmailAddress);
          // Setting this text raises its TextChanged handler, which marks the form dirty; that is
          // why FlagDirty(false) follows.
          textIndividualEmailAddress.Text = subscription.Configuration.AdminEmails.Replace("#","");
        }

        if (subscription.IsSuperAdmin)
        {
          tabSubscriptions.TabPages.Add(savedTabAdoption);
        }

        FlagDirty(false);
        // On this path billing is offered only to the individual admin. Members get the
        // Save/Discard panel without it.
        ShowSubscription(false, sPayload.SubscriberRole.Equals("ADMIN"));
      }
    }


    /// <summary>
    /// firstTime means the customer-details step: the tab control and label appear, but the
    /// Save/Discard panel and billing button do not.
    /// </summary>
    private void ShowSubscription(bool firstTime, bool showBilling)
    {
      tabSubscriptions.Visible = true;

      if (!firstTime)
      {
        panelActions.Visible = true;
        if (showBilling)
        {
          buttonManageBilling.Visible = true;
        }
      }

      labelCompanyAndRole.Visible = true;
    }

    private void buttonCorpAddAdmin_Click(object sender, EventArgs e)
    {
      // Blank input is ignored silently. After that, the format, duplicate and limit checks each
      // stop with a message.
      string email = textCorpAdmin.Text.Trim();
      if (email.Equals(""))
      {
        return;
      }

      if (!Utils.IsValidEmail(email))
      {
        MessageBox.Show("Invalid email address.", "Error");
        return;
      }

      if (listCorpAdmins.Items.Contains(email))
      {
        MessageBox.Show("Email address already exists.", "Error");
        return;
      }

      // The add is refused once the list size equals MaxAdminEmails. With a limit of 3 and three
      // entries, a fourth is rejected.
      if (listCorpAdmins.Items.Count == subscription.MaxAdminEmails)
      {
        MessageBox.Show("You have reached the maximum number of Admin Email addresses.");
        return;
      }

      listCorpAdmins.Items.Add(email);
      textCorpAdmin.Text = "";

      FlagDirty(true);
    }


    /// <summary>
    /// Dirty disables the subscriptions grid so that RowEnter cannot reload another row over
    /// unsaved edits, and it enables Save/Discard. Clean reverses both.
    /// </summary>
    private void FlagDirty(bool dirty)
    {
      groupSubscriptions.Enabled = !dirty;
      panelActions.Enabled = dirty;
    }

    /// <summary>
    /// The enabled state of panelActions is the only record of unsaved edits, so it must change
    /// only through FlagDirty.
    /// </summary>
    private bool IsDirty()
    {
      return panelActions.Enabled;
    }

    private void buttonCorpRemoveAdmin_Click(object sender, EventArgs e)
    {
      // Selected items are copied to a list first because removing from Items changes
      // SelectedItems during the loop. With nothing selected, the body never runs and the form
      // stays clean.
      foreach (string email in listCorpAdmins.SelectedItems.OfType<string>().ToList<string>())
      {
        listCorpAdmins.Items.Remove(email);
        FlagDirty(true);
      }
    }

    private void textCorpAdmin_Enter(object sender, EventArgs e)
    {
      this.AcceptButton = buttonCorpAddAdmin;
    }

    private void textCorpAccount_Enter(object sender, EventArgs e)
    {
      this.AcceptButton = buttonCorpAddAccount;
    }

    private void buttonConsAddDomain_Click(object sender, EventArgs e)
    {
      // Domains get no format check, only the blank, duplicate and limit checks. The trimmed text
      // is written back before those checks.
      textConsDomain.Text = textConsDomain.Text.Trim();
      if (textConsDomain.Text.Equals(""))
      {
        return;
      }

      if (listConsDomains.Items.Contains(textConsDomain.Text))
      {
        MessageBox.Show("Email domain already exists.", "Error");
        return;
      }

      // The limit is MaxManagedEmailsDomains, the same value shown as {1} in the Domains
      // description.
      if (listConsDomains.Items.Count == subscription.MaxManagedEmailsDomains)
      {
        MessageBox.Show("You have reached the maximum number of Email Domains.");
        return;
      }

      listConsDomains.Items.Add(textConsDomain.Text);
      textConsDomain.Text = "";

      FlagDirty(true);
    }

    private void buttonCorpRemoveAccount_Click(object sender, EventArgs e)
    {
      // Uses the same copy-then-remove pattern as the admin list; the domain, username and
      // connection removals below do the same.
      foreach (string account in listCorpAccounts.SelectedItems.OfType<string>().ToList<string>())
      {
        listCorpAccounts.Items.Remove(account);
        FlagDirty(true);
      }
    }

    private void buttonConsRemoveDomain_Click(object sender, EventArgs e)
    {
      foreach (string domain in listConsDomains.SelectedItems.OfType<string>().ToList<string>())
      {
        listConsDomains.Items.Remove(domain);
        FlagDirty(true);
      }
    }

    private void buttonMemberRemoveUsernames_Click(object sender, EventArgs e)
    {
      foreach (string accountUsername in listMemberUsernames.SelectedItems.OfType<string>().ToList<string>())
      {
        listMemberUsernames.Items.Remove(accountUsername);
        FlagDirty(true);
      }
    }

    private void buttonMemberAddUsername_Click(object sender, EventArgs e)
    {
      // Both boxes are trimmed in place, and an empty one makes the click do nothing.
      textMemberAccount.Text = textMemberAccount.Text.Trim();
      textMemberUser.Text = textMemberUser.Text.Trim();

      if (textMemberAccount.Text.Equals("") || textMemberUser.Text.Equals(""))
      {
        return;
      }

      // An '@' means an email was typed where an account belongs, so focus returns to the account
      // box.
      if (textMemberAccount.Text.Contains("@"))
      {
        MessageBox.Show("The account that you entered looks like an email address. Please enter the Snowflake account that is part of the Snowflake server: <account>.snowflakecomputing.com", "Error");
        textMemberAccount.Focus();
        return;
      }

      // The " / " joiner must match the one LoadRow uses. Duplicates are found by comparing these
      // strings, and MemberSave splits them at the first '/'.
      string accountUsername = textMemberAccount.Text + " / " + textMemberUser.Text;
      if (listMemberUsernames.Items.Contains(accountUsername))
      {
        MessageBox.Show("Account+Username combination already exists.", "Error");
        return;
      }

      // The limit checked is MaxUsersPerMember, the total number of combinations for this member.
      if (listMemberUsernames.Items.Count == subscription.MaxUsersPerMember)
      {
        MessageBox.Show("You have reached the maximum number of Account+Username combinations.");
        return;
      }

      listMemberUsernames.Items.Add(accountUsername);
      textMemberAccount.Text = "";
      textMemberUser.Text = "";
      textMemberAccount.Focus();

      FlagDirty(true);
    }

    private void textConsDomain_Enter(object sender, EventArgs e)
    {
      this.AcceptButton = buttonConsAddDomain;
    }

    private void textMemberAccount_Enter(object sender, EventArgs e)
    {
      // No accept button is set here, so Enter reaches textMemberAccount_KeyUp, which moves focus
      // to the username box instead of adding.
      this.AcceptButton = null;
    }

    private void textMemberUser_Enter(object sender, EventArgs e)
    {
      this.AcceptButton = buttonMemberAddUsername;
    }

    /// <summary>
    /// Rebuilds the whole corporate configuration from the four lists and sends it. It returns true
    /// only when the server reply message is empty.
    /// </summary>
    private bool CorpSave()
    {
      // Refuses to save with no admins, before anything is written to sPayload.
      if (listCorpAdmins.Items.Count == 0)
      {
        MessageBox.Show("You must keep at least one Admin email address.", "Error");
        return false;
      }

      // Admins and Accounts
      sPayload.Email = textBoxEmail.Text;
      sPayload.Pin = textBoxPin.Text;

      sPayload.Configuration.AdminEmails = "";
      foreach (string email in listCorpAdmins.Items)
      {
        if (sPayload.Configuration.AdminEmails != "")
        {
          sPayload.Configuration.AdminEmails += ",";
        }
        sPayload.Configuration.AdminEmails += "#" + email + "#";
      }

      // The signed-in email, lower-cased, is looked up in the new admin list. If it is absent, the
      // user must confirm losing access, and a No cancels the save.
      if (!listCorpAdmins.Items.Contains(textBoxEmail.Text.ToLower()) &&
          MessageBox.Show("You are removing your Admin email address and you will not be able to manage this account anymore using email address '" + textBoxEmail.Text + "'. Please confirm if this is correct. Confirm?",
              "Confirm action", MessageBoxButtons.YesNo) != DialogResult.Yes)
      {
        return false;
      }

      sPayload.Configuration.ManagedAccounts = listCorpAccounts.Items.OfType<string>().ToList<string>();

      // Domains use the same '#'-wrapped, comma-separated format as the admin emails.
      sPayload.Configuration.ManagedEmailDomains = "";
      foreach (string email in listConsDomains.Items)
      {
        if (sPayload.Configuration.ManagedEmailDomains != "")
        {
          sPayload.Configuration.ManagedEmailDomains += ",";
        }
        sPayload.Configuration.ManagedEmailDomains += "#" + email + "#";
      }

      // SSO Connections
      sPayload.Configuration.SubscriptionConnections = new List<SubscriptionSsoConnection>();

      foreach (object info in listCorpConnections.Items)
      {
        // "Prod | corp.example | srv | WH | ANALYST | DB" splits on '|' into six parts, which are
        // trimmed into Name, Domain, Server, Warehouse, Role and DbName. Blank optional fields
        // still give six parts.
        string[] parts = ((string)info).Split('|');
        SubscriptionSsoConnection conn = new SubscriptionSsoConnection();
        conn.Name = parts[0].Trim();
        conn.Domain = parts[1].Trim();
        conn.Server = parts[2].Trim();
        conn.Warehouse = parts[3].Trim();
        conn.Role = parts[4].Trim();
        conn.DbName = parts[5].Trim();

        sPayload.Configuration.SubscriptionConnections.Add(conn);
      }

      // Send payload
      Cursor.Current = Cursors.WaitCursor;
      // An empty or null message means success; any other text is shown as the error.
      string message = Subscription.ConfigureSubscription(sPayload);
      Cursor.Current = Cursors.Default;
      if (!String.IsNullOrEmpty(message))
      {
        MessageBox.Show(message, "Error");
        return false;
      }
      else
      {
        MessageBox.Show("Configuration was saved");
        return true;
      }
    }

    private void buttonDiscard_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show("Discard changes & reload?", "Confirm action", MessageBoxButtons.YesNo) == DialogResult.Yes)
      {
        // Reloads the row from the server through LoadRow, which clears the edits and the dirty
        // state. The grid is disabled while dirty and selects whole rows, so SelectedRows[0] is
        // the row that was loaded.
        LoadRow(dataGridSubscriptions.SelectedRows[0].Index);
      }
    }

    private void textIndividualEmailAddress_TextChanged(object sender, EventArgs e)
    {
      // Any change marks the form dirty, including changes made in code. LoadRow and
      // ClearAndHideSubscriptionDetails therefore call FlagDirty(false) after setting this box.
      FlagDirty(true);
    }

    private void textMemberAccount_Leave(object sender, EventArgs e)
    {
      textMemberAccount.Text = textMemberAccount.Text.Replace("https://","").Trim();
      int pos = textMemberAccount.Text.IndexOf('/');
      if (pos != -1)
      {
        textMemberAccount.Text = textMemberAccount.Text.Substring(0, pos);
      }
      // if the user pasted the Snowflake server then extract the account 
      textMemberAccount.Text = Utils.GetAccountFromServer(textMemberAccount.Text);
    }

    private void textMemberAccount_KeyUp(object sender, KeyEventArgs e)
    {
      // Enter in the account box moves focus to the username box when the account is non-empty.
      // The Leave handler then normalizes the account.
      if (e.KeyCode == Keys.Return && textMemberAccount.Text.Length > 0)
      {
        textMemberUser.Focus();
      }
    }

    /// <summary>
    /// Serves member rows and individual admins. It rewrites the admin email only for INDIVIDUAL
    /// subscriptions, then rebuilds the username list and sends the payload.
    /// </summary>
    private bool MemberSave()
    {
      if (subscription.Type.Equals("INDIVIDUAL"))
      {
        textIndividualEmailAddress.Text = textIndividualEmailAddress.Text.Trim();
        if (!Utils.IsValidEmail(textIndividualEmailAddress.Text))
        {
          MessageBox.Show("Invalid email address.", "Error");
          return false;
        }

        // Changing the individual email away from the signed-in email, compared
        // case-insensitively, needs confirmation. A No cancels before anything is sent.
        if (!textIndividualEmailAddress.Text.ToLower().Equals(textBoxEmail.Text.ToLower()) &&
          MessageBox.Show("You are changing your subscription email address and you will not be able to manage your account anymore using email address '" + textBoxEmail.Text + "'. Please confirm that email '" + textIndividualEmailAddress.Text + "' is correct. Confirm?",
            "Confirm action", MessageBoxButtons.YesNo) != DialogResult.Yes)
        {
          return false;
        }
        // Stored in the same '#'-wrapped form that LoadRow strips.
        sPayload.Configuration.AdminEmails = "#" + textIndividualEmailAddress.Text + "#";
      }

      sPayload.Email = textBoxEmail.Text;
      sPayload.Pin = textBoxPin.Text;

      // Usernames
      sPayload.Configuration.ManagedUsernames = new List<ManagedUsername>();

      foreach (string accountUser in listMemberUsernames.Items)
      {
        // Splits at the first '/': "abc / user1" gives Account "abc" and Username "user1" after
        // trimming. Every entry has the separator because both LoadRow and the add button build it
        // with " / ".
        int pos = accountUser.IndexOf('/');
        ManagedUsername username = new ManagedUsername();
        username.Account = accountUser.Substring(0,pos).Trim();
        username.Username = accountUser.Substring(pos+1).Trim();

        sPayload.Configuration.ManagedUsernames.Add(username);
      };

      // Send payload
      Cursor.Current = Cursors.WaitCursor;
      string message = Subscription.ConfigureSubscription(sPayload);
      Cursor.Current = Cursors.Default;
      if (!String.IsNullOrEmpty(message))
      {
        MessageBox.Show(message, "Error");
        return false;
      }
      else
      {
        MessageBox.Show("Configuration was saved");
        return true;
      }
    }

    /// <summary>
    /// Adds each SSO connection from the loaded connection strings whose name is not yet listed,
    /// then reports what happened.
    /// </summary>
    private void buttonImportConnStrings_Click(object sender, EventArgs e)
    {
      bool hasSSOConections = false;
      bool errorFindingDomains = false;
      bool importedSomething = false;

      // Reloaded on every click, so connections created since the last import are picked up.
      connStrings.LoadConnStrings("");
      foreach (ConnectionString connString in connStrings.connectionStrings)
      {
        if (connString.Sso)
        {
          hasSSOConections = true;

          // Entries are matched by their "Name |" prefix, so an existing entry with the same name
          // is kept even if its other fields differ.
          if (!Utils.ItemInListStartsWith(connString.Name + " |",
            listCorpConnections.Items.OfType<string>().ToList<string>()))
          {
            // An entry with an empty domain cannot be used and is not added; the domain message
            // below warns of it.
            string domain = Utils.GetDomain(connString.Username);
            if (String.IsNullOrEmpty(domain))
            {
              errorFindingDomains = true;
              continue;
            }

            // An unchecked Warehouse, Role or Database box leaves that field empty but keeps its
            // separator, so every entry still splits into six parts in CorpSave.
            listCorpConnections.Items.Add(connString.Name + " | " +
              domain + " | " +
              connString.Server + " | " +
              (checkWH.Checked ? connString.Warehouse : "") + " | " +
              (checkRole.Checked ? connString.Role : "") + " | " +
              (checkDB.Checked ? connString.Database : ""));
            importedSomething = true;
          }
        }
      }

      // If something was imported with no domain errors, the method returns silently. Any domain
      // error shows an error message. If no SSO connection exists at all, a hint is shown. If the
      // SSO connections were all already listed, it returns silently.
      if (importedSomething)
      {
        FlagDirty(true);
        if (!errorFindingDomains)
          return;
      }
      if (errorFindingDomains)
      {
        MessageBox.Show("Some SSO connections were found but the domain for those could not be determined. Cannot use those connections.", "Error");
        return;
      }
      else if (!hasSSOConections)
      {
        MessageBox.Show("Create your SSO connections in the initial screen before importing them here.", "Information");
        return;
      }
    }

    private void buttonCorpRemoveConnection_Click(object sender, EventArgs e)
    {
      foreach (string conn in listCorpConnections.SelectedItems.OfType<string>().ToList<string>())
      {
        listCorpConnections.Items.Remove(conn);
        FlagDirty(true);
      }
    }

    private void buttonSave_Click(object sender, EventArgs e)
    {
      bool saved = false;

      // Chooses the save path from subscription.Type, which was loaded from the server. Corporate
      // admins go through CorpSave; individual admins and members go through MemberSave.
      if (sPayload.SubscriberRole.Equals("ADMIN"))
      {
        if (subscription.Type.Equals("COMPANY") ||
          subscription.Type.Equals("CONSULTING") ||
          subscription.Type.Equals("SNOWFLAKE"))
        {
          saved = CorpSave();
        }
        else
        {
          saved = MemberSave();
        }
      }
      else
      {
        saved = MemberSave();
      }
      if (saved)
      {
        // A successful save repeats the pin step to fetch the subscription list again and rebind
        // the grid.
        buttonPinOK_Click(null, null);
      }
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
      // Closing goes through FormManageSubscription_FormClosing, which asks before discarding
      // edits. This button is also the CancelButton, so Esc reaches the same path.
      Close();
    }

    private void buttonCorpAddAccount_Click(object sender, EventArgs e)
    {
      // Normalizes the account the same way textMemberAccount_Leave does, but at click time,
      // before the empty, '@', duplicate and MaxCorpLicenses checks.
      textCorpAccount.Text = textCorpAccount.Text.Replace("https://","").Trim();
      int pos = textCorpAccount.Text.IndexOf('/');
      if (pos != -1)
      {
        textCorpAccount.Text = textCorpAccount.Text.Substring(0, pos);
      }

      //if the user pasted the Snowflake server then extract the account 
      textCorpAccount.Text = Utils.GetAccountFromServer(textCorpAccount.Text);

      if (textCorpAccount.Text.Equals(""))
      {
        return;
      }

      if (textCorpAccount.Text.Contains("@"))
      {
        MessageBox.Show("The account that you entered looks like an email address. Please enter the Snowflake account that is part of the Snowflake server: <account>.snowflakecomputing.com", "Error");
        return;
      }

      if (listCorpAccounts.Items.Contains(textCorpAccount.Text))
      {
        MessageBox.Show("Snowflake account already exists.", "Error");
        return;
      }

      if (listCorpAccounts.Items.Count == subscription.MaxCorpLicenses)
      {
        MessageBox.Show("You have reached the maximum number of Snowflake Accounts.");
        return;
      }

      listCorpAccounts.Items.Add(textCorpAccount.Text);
      textCorpAccount.Text = "";

      FlagDirty(true);
    }

    private void FormManageSubscription_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Unsaved edits need a Yes to close; any other answer cancels the close.
      if (this.IsDirty() &&
           MessageBox.Show("Discard changes & close?", "Confirm action", MessageBoxButtons.YesNo) != DialogResult.Yes)
      {
        e.Cancel = true;
      }
    }

    private void ConfigureDarkMode()
    {
      // Checked once, from the constructor.
      if (FormMain.darkMode)
      {
        this.BackColor = Color.DarkGray;
        this.textBoxEmail.BackColor = Color.LightGray;
        this.textBoxPin.BackColor = Color.LightGray;

        this.dataGridSubscriptions.DefaultCellStyle.BackColor = Color.DarkGray;
        this.dataGridSubscriptions.ColumnHeadersDefaultCellStyle.BackColor = Color.DarkGray;
        this.dataGridSubscriptions.RowHeadersDefaultCellStyle.BackColor = Color.DarkGray;
        this.dataGridAdoption.DefaultCellStyle.BackColor = Color.DarkGray;
        this.dataGridAdoption.ColumnHeadersDefaultCellStyle.BackColor = Color.DarkGray;
        this.dataGridAdoption.RowHeadersDefaultCellStyle.BackColor = Color.DarkGray;

        this.tabAdmins.BackColor = Color.DarkGray;
        this.tabAccounts.BackColor = Color.DarkGray;
        this.tabDomains.BackColor = Color.DarkGray;
        this.tabConnections.BackColor = Color.DarkGray;
        this.tabMyAccounts.BackColor = Color.DarkGray;
        this.tabEmailAddress.BackColor = Color.DarkGray;
        this.tabAdoption.BackColor = Color.DarkGray;
        textCorpAdmin.BackColor = Color.LightGray;
        textCorpAdminDesc.BackColor = Color.DarkGray;
        listCorpAdmins.BackColor = Color.LightGray;
        textCorpAccount.BackColor = Color.LightGray;
        textCorpAccountDesc.BackColor = Color.DarkGray;
        listCorpAccounts.BackColor = Color.LightGray;
        textConsDomain.BackColor = Color.LightGray;
        textConsDomainDesc.BackColor = Color.DarkGray;
        listConsDomains.BackColor = Color.LightGray;
        textBoxCorpConnectionsDesc.BackColor = Color.DarkGray;
        listCorpConnections.BackColor = Color.LightGray;
        textMemberAccount.BackColor = Color.LightGray;
        textMemberUser.BackColor = Color.LightGray;
        textMemberUsernamesDesc.BackColor = Color.DarkGray;
        listMemberUsernames.BackColor = Color.LightGray;
        textIndividualEmailAddress.BackColor = Color.LightGray;
      }
    }

    /// <summary>
    /// Runs the adoption report for a window ending now, in UTC, and shows the row count.
    /// </summary>
    private void ExecuteReport()
    {
      DateTime fromDate;
      // Day, week, month and year map to 1, 7, 30 and 365 days back. With no radio checked, as
      // after clearing, the year window is used.
      if (radioDay.Checked)
      {
        fromDate = DateTime.UtcNow.AddDays(-1);
      }
      else if (radioWeek.Checked)
      {
        fromDate = DateTime.UtcNow.AddDays(-7);
      }
      else if (radioMonth.Checked)
      {
        fromDate = DateTime.UtcNow.AddDays(-30);
      }
      else
      {
        fromDate = DateTime.UtcNow.AddDays(-365);
      }

      Cursor.Current = Cursors.WaitCursor;
      // The grid is unbound before Rows.Clear, as in buttonStartOver_Click.
      dataGridAdoption.DataSource = null;
      dataGridAdoption.Rows.Clear();
      dataGridAdoption.DataSource = Subscription.GetAdoptionReport(fromDate, textBoxEmail.Text, 
        checkUsername.Checked, checkAccount.Checked, checkVersion.Checked, 
        checkDate.Checked, textAdoptionFilter.Text, textBoxPin.Text);
      // The grid does not allow user-added rows, so Rows.Count has no blank new row and equals the
      // number of report rows.
      labelAdoptionCount.Text = "Count: " + dataGridAdoption.Rows.Count.ToString();
      Cursor.Current = Cursors.Default;
    }

    private void radioDay_CheckedChanged(object sender, EventArgs e)
    {
      // CheckedChanged also fires for the button being unchecked. The guard runs the report only
      // once per change of selection; the three handlers below use the same guard.
      if (radioDay.Checked)
      {
        ExecuteReport();
      }
    }

    private void radioWeek_CheckedChanged(object sender, EventArgs e)
    {
      if (radioWeek.Checked)
      {
        ExecuteReport();
      }
    }

    private void radioMonth_CheckedChanged(object sender, EventArgs e)
    {
      if (radioMonth.Checked)
      {
        ExecuteReport();
      }
    }

    private void radioYear_CheckedChanged(object sender, EventArgs e)
    {
      if (radioYear.Checked)
      {
        ExecuteReport();
      }
    }

    private void buttonRefreshReport_Click(object sender, EventArgs e)
    {
      ExecuteReport();
    }

    private void checkUsername_CheckedChanged(object sender, EventArgs e)
    {
      // Each group-by box reruns the report immediately, even before a period is picked, in which
      // case the year window applies.
      ExecuteReport();
    }

    private void checkAccount_CheckedChanged(object sender, EventArgs e)
    {
      ExecuteReport();
    }

    private void checkVersion_CheckedChanged(object sender, EventArgs e)
    {
      ExecuteReport();
    }

    private void checkDate_CheckedChanged(object sender, EventArgs e)
    {
      ExecuteReport();
    }

    private void linkEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Opens the link label's own text as a mailto: address.
      Utils.OpenWithDesktop("mailto:" + linkEmail.Text);
    }

    private void buttonManageBilling_Click(object sender, EventArgs e)
    {
      string url = "";
      Cursor.Current = Cursors.WaitCursor;
      url = Subscription.GetPortalLink(sPayload.SubscriptionId, textBoxEmail.Text, textBoxPin.Text, sPayload.SubscriberRole);
      Cursor.Current = Cursors.Default;
      if (string.IsNullOrEmpty(url))
      {
        MessageBox.Show("Could not retrieve URL for Managing Billing Subscription.", "Error");
        return;
      }
      if (!url.StartsWith("https://"))
      {
        MessageBox.Show(url, "Error");
        return;
      }
      // Open the page in a browser
      Utils.OpenWithDesktop(url);
    }

    private void textBoxCustomer_Enter(object sender, EventArgs e)
    {
      // Selecting all on entry lets the user overwrite a prefilled contact field by typing. The
      // handlers below do the same for the other contact boxes.
      textBoxCustomer.SelectAll();
    }

    private void textBoxAddressLine1_Enter(object sender, EventArgs e)
    {
      textBoxAddressLine1.SelectAll();
    }

    private void textBoxAddressLine2_Enter(object sender, EventArgs e)
    {
      textBoxAddressLine2.SelectAll();
    }

    private void textBoxCity_Enter(object sender, EventArgs e)
    {
      textBoxCity.SelectAll();
    }

    private void textBoxRegion_Enter(object sender, EventArgs e)
    {
      textBoxRegion.SelectAll();
    }

    private void textBoxPostal_Enter(object sender, EventArgs e)
    {
      textBoxPostal.SelectAll();
    }

    private void textBoxContactPerson_Enter(object sender, EventArgs e)
    {
      textBoxContactPerson.SelectAll();
    }

    private void textBoxContactEmailAddress_Enter(object sender, EventArgs e)
    {
      textBoxContactEmailAddress.SelectAll();
    }

    private void buttonSaveCustomer_Click(object sender, EventArgs e)
    {
      // Builds the contact payload from the boxes. Country is read-only in the designer, so it
      // goes back as loaded, and the phone number is always sent blank.
      CustomerPayload payload = new CustomerPayload();
      payload.SubscriptionId = sPayload.SubscriptionId;
      payload.SubscriberRole = sPayload.SubscriberRole;
      payload.Email = textBoxEmail.Text;
      payload.Pin = textBoxPin.Text;
      payload.MyCustomer.CustomerName = textBoxCustomer.Text;
      payload.MyCustomer.AddressLine1 = textBoxAddressLine1.Text;
      payload.MyCustomer.AddressLine2 = textBoxAddressLine2.Text;
      payload.MyCustomer.City = textBoxCity.Text;
      payload.MyCustomer.Region = textBoxRegion.Text;
      payload.MyCustomer.PostalCode = textBoxPostal.Text;
      payload.MyCustomer.Country = textBoxCountry.Text;
      payload.MyCustomer.ContactName = textBoxContactPerson.Text;
      payload.MyCustomer.EmailAddress = textBoxContactEmailAddress.Text;
      payload.MyCustomer.PhoneNumber = "";

      Cursor.Current = Cursors.WaitCursor;
      string message = Subscription.SetCustomerDetails(payload);
      Cursor.Current = Cursors.Default;
      if (!String.IsNullOrEmpty(message))
      {
        MessageBox.Show(message, "Error");
      }
      else
      {
        MessageBox.Show("Your Contact Information has been saved. Please use the tabs below to configure your subscription.");
        // After a successful save, the pin step runs again to fetch the subscription list anew.
        buttonPinOK_Click(null, null);
      }
    }

    private void textAdoptionFilter_Enter(object sender, EventArgs e)
    {
      // Enter in the filter box runs Refresh, which applies the filter text to a new report.
      this.AcceptButton = buttonRefreshReport;
    }
  }
}
