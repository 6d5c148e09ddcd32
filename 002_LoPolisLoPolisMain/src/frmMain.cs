/*
 * Hosts the main Lo.Polis window, which starts the program's modules and keeps track of new
 * messages. On load it localizes the controls, applies the user's settings and rights, and shows
 * only the toolbar items the user may use. On first show it runs a series of start-up checks
 * before enabling the message timer. Clicks on the city view, the tiles, the toolbar and the menus
 * all go to MestoClick or StartModul. These either open a sub-choice panel, open a link, or start
 * an external process through StartProgram. Started processes are listed in ZagnaniModuli until
 * they exit, and each exit restores the minimized or hidden form through PrikaziOkno.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Logos.Mediator;
using LoPolis.LoPolisMain.Common;
using LoPolis.LoPolisMain.Strings;
using Logos.Mediator.Enums;
using LoPolis.LoPolisMain.Utils;
using LoPolis.LoPolisMain.Uc.Mesto;
using LoPolis.LoPolisMain.Struct;

namespace LoPolis.LoPolisMain
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Signature of the MestoClick events raised by ucMesto, ucModuliPloscice and
		/// ucModulDodatnaIzbira; the designer wires all three to MestoClick.
		/// </summary>
		public delegate void ucMestoEventHandler(object sender, Uc.ucMestoEventArgs e);
		/// <summary>
		/// Parameterless delegate used to marshal the PrikaziOkno call in ZagnanModulIzhod.
		/// </summary>
		public delegate void ModulZapriEventArgs();

		/// <summary>
		/// When false, frmMain_FormClosing closes without asking and without saving user settings.
		/// It is set false before the Close calls in frmMain_Shown and ForceUserToChangePassword.
		/// </summary>
		private bool canCancel = true;
		/// <summary>
		/// Module processes started by StartProgram. Each is removed in ZagnanModulIzhod when it
		/// exits.
		/// </summary>
		private List<Process> ZagnaniModuli = new List<Process>();

		public frmMain()
		{
			InitializeComponent();

			// Places the tile view on the same spot as the city view. ModulesAsTiles then shows
			// exactly one of them.
			ucModuliPloscice.Location = ucMesto.Location;
			tsMain.Width = ucMesto.Width;

			// With AutoSize still on from the designer, the form has grown to fit its controls.
			// That size is captured, AutoSize is switched off, and the height is extended by the
			// status strip's height so ss has room below the panel.
			int sirina = this.Width;
			int visina = this.Height;

			this.AutoSize = false;
			this.Width = sirina;
			this.Height = visina + ss.Height;

			// Defaults used until Fill replaces them with the stored settings.
			hideWhenMinimized = true;
			allowWindowMinimized = true;

			// The tray icon stays visible for the whole session. Hiding to the tray and the
			// message balloons both rely on it.
			ni.Visible = true;
		}

		#region Funkcije

		private void frmMain_Load(object sender, EventArgs e)
		{
			// Replaces the designer's texts with localized strings.
			this.Text = Strings.Controls.LoPolis;

			tsbSporocila.Text = Strings.Controls.Messages;
			tsbIsci.Text = Strings.Controls.Search;
			tsbNastavitve.Text = Strings.Controls.Settings;
			tsddbPomoc.Text = Strings.Controls.Help;
			tsmiPodpora_OddaljenaPomoc.Text = Strings.Controls.RemoteAssistance;
			tsmiPodpora_Mail.Text = Strings.Controls.SendMail;
			tsmiPodpora_SpletnaStran.Text = Strings.Controls.OpenWebpage;
			tsmiLoPolis.Text = Strings.Controls.OpenPortal;
			tsmiAbout.Text = Strings.Controls.AboutTheProgram;
			tsmiTipkovnica.Text = Strings.Controls.Keyboard;
			tsbAdministracija.Text = Strings.Controls.Administration;
			tslSolskoLeto.Text = Strings.Controls.SchoolYear + ":";
			tsbAbout.Text = Strings.Controls.AboutTheProgram;
			tsddbPomoc.ToolTipText = Strings.Controls.HelpDesk;

			cmiShowMainForm.Text = Strings.Controls.ShowWindow;
			cmiHideWhenMinimized.Text = Strings.Controls.HideWhenMinimized;
			cmiCloseForm.Text = Strings.Controls.CloseLoPolis;

			ni.BalloonTipText = Strings.Controls.MessageWhenMinimized;

			// The web page item is kept only for the Slovenian database.
			if (Program.DbCountry != Logos.Mediator.Enums.DbCountry.Slovenia)
			{
				tsddbPomoc.DropDownItems.Remove(tsmiPodpora_SpletnaStran);
			}

			// Skipped in design mode, so the designer does not touch the status strip, the
			// database or the settings.
			if (!cm.DesignMode)
			{
				cm.FillStatusStrip(ss);

				Fill();
			}
		}

		/// <summary>
		/// Runs once, from frmMain_Load. It applies the user's data and settings and subscribes the
		/// tray and mouse wheel handlers, so calling it again would subscribe them a second time.
		/// </summary>
		private void Fill()
		{
			// The same registry value is deleted again in CloseProgram when the application
			// closes.
			WinReg.DeleteKey("LoPolis", @"Nastavitve\OSN", "Ye");

			SetSchoolYearSelector();

			if (SettingsManager.NewUser) this.Text += " - PRIJAVLJEN KOT DRUG UPORABNIK";

			tsbIsci.ToolTipText = Strings.Controls.Search;

			ShowHideToolStripItems();

			string priimek = cm.up.Priimek == "" ? "" : " " + cm.up.Priimek;
			string nazivPrograma = Strings.Controls.LoPolis + " - " + cm.up.Ime + priimek + " (" + cm.Catalogue.UstanovaNaziv + ")";
			// Keeps the tray tooltip at 63 characters or fewer. For example, a 70-character name
			// becomes its first 60 characters plus "...", which is 63.
			ni.Text = (nazivPrograma.Length > 63) ? nazivPrograma.Substring(0, 60) + "..." : nazivPrograma;

			// These three assignments overwrite the defaults set in the constructor with the
			// stored user settings.
			this.ModulesAsTiles = SettingsManager.ModulesAsTiles;
			this.allowWindowMinimized = SettingsManager.AllowWindowMinimized;
			this.hideWhenMinimized = SettingsManager.HideWhenMinimized;

			ni.BalloonTipClicked += ni_BalloonTipClicked;
			ni.BalloonTipClosed += ni_BalloonTipClosed;
			this.MouseWheel += frmMain_MouseWheel;

			FillModuls();
		}

		/// <summary>
		/// The selector is shown only to users with the SLT right. It is bound to cm.SchoolYears by
		/// Name and ID, and the current year is preselected. Any exception is swallowed, which
		/// leaves the selector as the designer set it.
		/// </summary>
		private void SetSchoolYearSelector()
		{
			try
			{
				tscSchoolYear.ShowSelector = cm.ModulPravica(ModuliID.SLT);
				tscSchoolYear.DataSource = cm.SchoolYears;
				tscSchoolYear.DisplayMember = "Name";
				tscSchoolYear.ValueMember = "ID";
				tscSchoolYear.SelectedValue = cm.CurrentSchoolYear;
				// Subscribed after SelectedValue is set, so the initial selection is not written
				// back to the settings.
				tscSchoolYear.SelectedValueChanged += tscSchoolYear_SelectedValueChanged;
			}
			catch { }
		}

		/// <summary>
		/// Stores the chosen year in SettingsManager. The unboxing cast succeeds only when
		/// SelectedValue holds an Int16; any failure is swallowed and the setting stays unchanged.
		/// </summary>
		private void tscSchoolYear_SelectedValueChanged(object sender, EventArgs e)
		{
			try
			{
				SettingsManager.SchoolYear = (Int16)tscSchoolYear.SelectedValue;
			}
			catch { }
		}

		/// <summary>
		/// While the modules drop-down is open and the cursor is outside it, each wheel step
		/// becomes an UP or DOWN keystroke. Positive Delta gives UP. This moves the selection
		/// inside the drop-down.
		/// </summary>
		void frmMain_MouseWheel(object sender, MouseEventArgs e)
		{
			if (tsddbModuli.DropDown.Visible)
			{
				if (!tsddbModuli.DropDown.Bounds.Contains(System.Windows.Forms.Cursor.Position))
				{
					System.Windows.Forms.SendKeys.Send((e.Delta > 0) ? "{UP}" : "{DOWN}");
				}
			}
		}

		/// <summary>
		/// The modules drop-down is kept hidden; modules are reached through the city view, the
		/// tiles and the toolbar.
		/// </summary>
		private void FillModuls()
		{
			tsddbModuli.Visible = false;
		}

		/// <summary>
		/// Starts the module whose ID is the menu item's Tag. The one-argument ucMestoEventArgs is
		/// used here.
		/// </summary>
		private void tsmiModul_Click(object sender, EventArgs e)
		{
			StartModul(new Uc.ucMestoEventArgs(((ToolStripMenuItem)sender).Tag.ToString()));
		}

		/// <summary>
		/// Replaces the timer interval with the value from MessageInterval, which is in
		/// milliseconds. The designer default is 1800000 ms, or 30 minutes. If the query or the
		/// cast fails, the current interval is kept.
		/// </summary>
		private void FillMessageInterval()
		{
			try
			{
				Int32 interval = (Int32)cm.db.Scalar("SELECT Interval FROM MessageInterval;");
				if (interval != timerSporocila.Interval) timerSporocila.Interval = interval;
			}
			catch { }
		}

		/// <summary>
		/// Chooses the noun form for a message count: 1, 2, 3 to 4, or 5 and more. Above 100, only
		/// the remainder after the hundreds is used. For 101, 101 % 100 = 1 gives the form for 1,
		/// and for 312, 312 % 300 = 12 gives the form for 5 and more. An exact hundred such as 200
		/// gives remainder 0 and falls back to 200, which also gives the form for 5 and more.
		/// Counts of 0 or less return an empty string.
		/// </summary>
		private string sporocilaSklon(int st)
		{
			string ret = "";

			int zadnjaDva;
			if (st > 100)
			{
				zadnjaDva = st % (st / 100 * 100);
				if (zadnjaDva == 0) zadnjaDva = st;
			}
			else
			{
				zadnjaDva = st;
			}

			// A count of exactly 1 gets the singular text without the number in front.
			if (zadnjaDva == 1 && st == 1)
			{
				ret = Strings.Controls.NewMessage1;
			}
			else if (zadnjaDva == 1)
			{
				ret = st + " " + Strings.Controls.NewMessage1;
			}
			else if (zadnjaDva == 2)
			{
				ret = st + " " + Strings.Controls.NewMessage2;
			}
			else if (zadnjaDva == 3 || zadnjaDva == 4)
			{
				ret = st + " " + Strings.Controls.NewMessage3;
			}
			else if (zadnjaDva >= 5)
			{
				ret = st + " " + Strings.Controls.NewMessage5;
			}

			return ret;
		}

		/// <summary>
		/// Picks the pronoun by count: 1 gives "ga", 2 gives "ju", and 3 or more gives "jih".
		/// Counts of 0 or less give an empty string.
		/// </summary>
		private string zaimekSklon(int st)
		{
			string ret = "";

			if (st == 1)
			{
				ret = "ga";
			}
			else if (st == 2)
			{
				ret = "ju";
			}
			else if (st >= 3)
			{
				ret = "jih";
			}

			return ret;
		}

		/// <summary>
		/// Start-up sequence, run once when the form first shows. The order is: the OS prerequisite
		/// check, a forced password change, a birthday greeting, email validation, a check for new
		/// messages, and an optional auto-started module. The message timer is enabled last, so no
		/// balloon can appear during these dialogs.
		/// </summary>
		private void frmMain_Shown(object sender, EventArgs e)
		{
			Boolean allOK = (Boolean)cm.PrerequisiteManager.AllInstalled;
			// If the OS prerequisite fails, the form closes at once without the exit question.
			if (!cm.PrerequisiteManager.CheckModulPrerequisite("_OS"))
			{
				canCancel = false;
				this.Close();
				return;
			}

			ForceUserToChangePassword();
			// ForceUserToChangePassword clears canCancel when the user cancels the password
			// dialog. In that case Close has already been called, so the rest of the start-up is
			// skipped.
			if (!canCancel)
			{
				return;
			}
			
			if (cm.RojstniDan)
			{
				Uc.RojstniDan.frmRojstniDan f = new Uc.RojstniDan.frmRojstniDan();
				f.ShowDialog();
			}

			string email = "";
			object _email;
			// The email address comes from dbo.Person for the new program model, and from
			// dbo.Delavec by institution and worker otherwise. A null result leaves the address
			// empty, which then fails validation.
			if (cm.NewProgram) _email = cm.db.Scalar("SELECT Email FROM dbo.Person WHERE (PersonID = @PersonID);", new Parameter("@PersonID", SqlDbType.BigInt, cm.up.PersonID));
			else _email = cm.db.Scalar("SELECT Eposta FROM dbo.Delavec WHERE (UstanovaID = @UstanovaID) AND (DelavecID = @DelavecID);", new Parameter("@UstanovaID", SqlDbType.Int, cm.UstanovaID), new Parameter("@DelavecID", SqlDbType.Int, cm.up.DelavecID));
			if (_email != null) email = _email.ToString();
			if (!cm.ValidateEmail(email))
			{
				var emailWindow = new Uc.Email.frmEmail();
				emailWindow.ShowDialog();
			}

			FillMessageInterval();
			int numberOfMessages = GetNewSporocila();
			SetNewSporocilaStatusLabel(numberOfMessages);
			if (numberOfMessages > 0)
			{
				var goToNewMessages = MessageBox.Show(Strings.Controls.GetMesssage + " " + sporocilaSklon(numberOfMessages) + ".\r\n" + Strings.Controls.Or + " " + zaimekSklon(numberOfMessages) + " " + Strings.Controls.Read + "?", Strings.Controls.Messages, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
				if (goToNewMessages == DialogResult.OK)
				{
					StartModul(new Uc.ucMestoEventArgs(ModuliID.SPO));
				}
			}


			// A non-null catalogue entry is started as a program, with the same value used as both
			// the module ID and the right.
			string zaganjamoPrototip = cm.Catalogue.GetActivateModuleOnLoPolisStart();
			if (zaganjamoPrototip != null)
			{
				StartProgram(zaganjamoPrototip, zaganjamoPrototip);
			}

			timerSporocila.Enabled = true;
		}

		private void ForceUserToChangePassword()
		{
			Parameter[] outputs = new Parameter[] { new Parameter("@ErrorMessage", SqlDbType.NVarChar, null) };
			cm.db.ExecuteProcedure("ForceUserToChangePassword", new Parameter[] { new Parameter("@UserID", SqlDbType.Int, cm.db.UpID), new Parameter("@ProgramTypeID", SqlDbType.TinyInt, 1) }, ref outputs);
			if (outputs.Length > 0 && outputs[0].Value != null && outputs[0].Value != DBNull.Value && outputs[0].Value.ToString() != "")
			{
				var geslo = new Uc.Geslo.frmGeslo();
				geslo.Message = outputs[0].Value.ToString();
				if (geslo.ShowDialog() == DialogResult.Cancel)
				{
					canCancel = false;
					Close();
					return;
				}
			}
		}

		/// <summary>
		/// The label's text changes only for a positive count. For zero, the label is just hidden
		/// and keeps its last text.
		/// </summary>
		private void SetNewSporocilaStatusLabel(int numberOfMessages)
		{
			if (numberOfMessages > 0)
			{
				tsslMail.Text = " " + Strings.Controls.GetMesssage + " " + sporocilaSklon(numberOfMessages);
			}
			tsslMail.Visible = (numberOfMessages > 0);
		}

		/// <summary>
		/// ni.Tag marks a messages balloon: it is 0 while such a balloon is showing and null
		/// otherwise. The minimize balloon from frmMain_Resize leaves Tag null, so clicking that
		/// balloon does nothing.
		/// </summary>
		private void timerSporocila_Tick(object sender, EventArgs e)
		{
			ni.Tag = null;

			int numberOfMessages = GetNewSporocila();
			SetNewSporocilaStatusLabel(numberOfMessages);

			if (numberOfMessages > 0)
			{
				ni.Tag = 0;
				ni.ShowBalloonTip(1000, Strings.Controls.Messages, Strings.Controls.GetMesssage + " " + sporocilaSklon(numberOfMessages) + ".\r\n" + Strings.Controls.If + " " + zaimekSklon(numberOfMessages) + Strings.Controls.ToReadClickOnThisPost + ".", ToolTipIcon.Info);
			}
		}

		/// <summary>
		/// Opens the messages module only from a messages balloon. If the module is already
		/// running, the user gets a warning instead.
		/// </summary>
		void ni_BalloonTipClicked(object sender, EventArgs e)
		{
			if (ni.Tag != null)
			{
				if (LoPolisProcess.AliTaModulTece(ModuliID.SPO))
				{
					MessageBox.Show(Strings.Controls.ModuleIsAlreadyRunning + "!", Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					StartModul(new Uc.ucMestoEventArgs(ModuliID.SPO));
				}
			}
		}

		void ni_BalloonTipClosed(object sender, EventArgs e)
		{
			ni.Tag = null;
		}

		/// <summary>
		/// Refreshes the polling interval first, then asks the database for the count of new
		/// messages. Administrators and regular users use different database functions. Any failure
		/// gives 0, which hides the status label.
		/// </summary>
		private Int32 GetNewSporocila()
		{
			Int32 ret = 0;
			FillMessageInterval();

			try
			{
				ret = (cm.up.Administrator) ? (Int32)cm.db.Scalar("SELECT dbo.SporocilaPrejetaNova_Administrator(@UporabID);", new Parameter("@UporabID", SqlDbType.Int, cm.up.UporabID)) : (Int32)cm.db.Scalar("SELECT dbo.SporocilaPrejetaNova_Uporabnik(@UporabID);", new Parameter("@UporabID", SqlDbType.Int, cm.up.UporabID));
			}
			catch { }

			return ret;
		}

		/// <summary>
		/// Toolbar buttons and drop-down buttons without a Tag are always shown. A tagged item is
		/// shown only when the user has the right in element 1 of cm.GetModulIDFromControlTag's
		/// result, and its tooltip comes from the catalogue row for element 0. A tagged item
		/// without the right keeps the visibility set in the designer.
		/// </summary>
		private void ShowHideToolStripItems()
		{
			string[] modulID;

			for (int i = 0; i < tsMain.Items.Count; i++)
			{
				if (tsMain.Items[i] is ToolStripButton || tsMain.Items[i] is ToolStripDropDownButton)
				{
					if (tsMain.Items[i].Tag == null || tsMain.Items[i].Tag.ToString().Length == 0)
					{
						tsMain.Items[i].Visible = true;
					}
					else
					{
						modulID = cm.GetModulIDFromControlTag(tsMain.Items[i].Tag.ToString());
						if (cm.ModulPravica(modulID[1]))
						{
							tsMain.Items[i].Visible = true;
							DataRow dr = cm.Catalogue.Moduli.Rows.Find(modulID[0]);
							tsMain.Items[i].ToolTipText = (dr == null || dr["KratekOpis"] == DBNull.Value) ? "" : dr["KratekOpis"].ToString();
						}
					}
				}
			}

			// The messages button's tooltip is set from the catalogue whatever its tag check
			// decided.
			DataRow dr2 = cm.Catalogue.Moduli.Rows.Find(ModuliID.SPO);
			tsbSporocila.ToolTipText = (dr2 == null || dr2["KratekOpis"] == DBNull.Value) ? "" : dr2["KratekOpis"].ToString();

			// Users with the LPR right reach administration through the tsddbPripomocki menu, so
			// the separate button is hidden.
			if (cm.ModulPravica(ModuliID.LPR))
			{
				tsbAdministracija.Visible = false;
			}
		}

		private void frmMain_Resize(object sender, EventArgs e)
		{
			// Minimizing hides the form to the tray and shows a 5-second balloon, unless
			// PrikaziOkno is in the middle of showing it. Any non-minimized resize refreshes
			// ucMesto.
			if (this.hideWhenMinimized && this.WindowState == FormWindowState.Minimized && !prikazujem)
			{
				Hide();
				ni.ShowBalloonTip(5000);
			}
			else if (this.WindowState != FormWindowState.Minimized)
			{
				ucMesto.UraKazalciUpdate();
			}
		}

		/// <summary>
		/// Syncs the check mark each time the menu opens, because hideWhenMinimized is also set
		/// from the stored settings in Fill.
		/// </summary>
		private void cmNotification_Opening(object sender, CancelEventArgs e)
		{
			cmiHideWhenMinimized.Checked = this.hideWhenMinimized;
		}

		/// <summary>
		/// If any other Lo.Polis programs are running, their description replaces the default exit
		/// question. Cancel keeps the application open. OK closes those programs and clears the
		/// registry value. Settings are saved in both cases, but not on the forced close path.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			string OpenedApp = LoPolisProcess.KateriProgramiTecejo();
			if (!canCancel)
			{
				CloseProgram(OpenedApp);
				return;
			}
			string question = OpenedApp ?? Strings.Controls.DoYouWantToExitApplication + " " + Strings.Controls.LoPolisom + "?";

			if (MessageBox.Show(question, Errors.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
			{
				e.Cancel = true;
			}
			else
			{
				CloseProgram(OpenedApp);
			}

			SettingsManager.SaveUserSettings();
		}

		/// <summary>
		/// Other programs are closed only when KateriProgramiTecejo reported some, that is, when
		/// the value is non-null.
		/// </summary>
		void CloseProgram(string OpenedApp)
		{
			if (OpenedApp != null) LoPolisProcess.ZapriOstaleLoPolisPrograme();
			WinReg.DeleteKey("LoPolis", @"Nastavitve\OSN", "Ye");
		}

		private void ni_DoubleClick(object sender, EventArgs e)
		{
			PrikaziOkno();
		}

		private void cmiCloseForm_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cmiHideWhenMinimized_Click(object sender, EventArgs e)
		{
			this.hideWhenMinimized = cmiHideWhenMinimized.Checked;
		}

		/// <summary>
		/// Does nothing when minimizing is disabled. When hideWhenMinimized is on, the minimize
		/// goes through frmMain_Resize and hides the form to the tray.
		/// </summary>
		private void MinimizeWindow()
		{
			if (allowWindowMinimized) this.WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// Calls cm.Odjava once the form has closed, after the closing checks have passed.
		/// </summary>
		private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			cm.Odjava();
		}

		/// <summary>
		/// The type checks are exact, so a click on the tsddbPripomocki drop-down button itself
		/// matches neither type and starts nothing. Its menu items have their own handlers. The Tag
		/// is converted by cm.GetModulIDFromControlTag, and element 0 and element 1 are passed on
		/// to MestoClick.
		/// </summary>
		private void tsbModul_Click(object sender, EventArgs e)
		{
			object modulTag = null;

			if (sender.GetType() == typeof(ToolStripButton))
			{
				modulTag = ((ToolStripButton)sender).Tag;
			}
			else if (sender.GetType() == typeof(ToolStripMenuItem))
			{
				modulTag = ((ToolStripMenuItem)sender).Tag;
			}

			if (modulTag != null)
			{
				string[] modulID = cm.GetModulIDFromControlTag(modulTag.ToString());
				MestoClick(null, new Uc.ucMestoEventArgs(modulID[0], modulID[1]));
			}
		}

		/// <summary>
		/// The handler is attached only while the modal settings dialog is open.
		/// </summary>
		private void tsbNastavitve_Click(object sender, EventArgs e)
		{
			Uc.Nastavitve.frmNastavitve f = new Uc.Nastavitve.frmNastavitve();
			f.SolskoLetoSprememba += frm_SolskoLetoSprememba;
			f.ShowDialog();
			f.SolskoLetoSprememba -= frm_SolskoLetoSprememba;
		}

		/// <summary>
		/// Shows the school-year label and separator, which are hidden in the designer, with the
		/// year the settings dialog reported.
		/// </summary>
		private void frm_SolskoLetoSprememba(string solskoLeto)
		{
			tslSolskoLeto.Visible = tssSolskoLeto.Visible = true;
			tslSolskoLeto.Text = Strings.Controls.SchoolYear + ": " + solskoLeto;
		}

		private void tsbAbout_Click(object sender, EventArgs e)
		{
			Uc.Oprogramu.frmOprogramu f = new Uc.Oprogramu.frmOprogramu();
			f.ShowDialog();
		}

		#region MestoClick

		/// <summary>
		/// Only events that carry both a module ID and a right start something. Any other click
		/// closes the sub-choice panel.
		/// </summary>
		private void MestoClick(object sender, Uc.ucMestoEventArgs e)
		{
			if (e.ModulID != null && e.Pravica != null)
			{
				StartModul(e);
			}
			else
			{
				ucModulDodatnaIzbira.Visible = false;
			}
		}

		private void tsslMail_Click(object sender, EventArgs e)
		{
			StartModul(new Uc.ucMestoEventArgs(ModuliID.SPO));
		}

		/// <summary>
		/// Dispatches on the module ID. PNR opens a support mail with the institution and user in
		/// the subject, and LGS and WEB open web pages. ZDR opens an instructions window that
		/// restores this form when it closes. RES, TMP and SOD open the sub-choice panel with their
		/// listed modules. OSK starts the on-screen keyboard and ignores failures. Any other
		/// non-null ID is started as a program, and the form minimizes only if it started.
		/// </summary>
		private void StartModul(Uc.ucMestoEventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// Every module choice first closes any open sub-choice panel.
			ucModulDodatnaIzbira.Visible = false;

			if (e.ModulID == ModuliID.PNR)
			{
				cm.StartProcces("mailto:" + Strings.Controls.LogosEmail + "?Subject=" + Strings.Controls.HelpWithProgram + ", " + cm.Catalogue.UstanovaNaziv + " (" + cm.UstanovaID + "), " + cm.up.Ime + " " + cm.up.Priimek);
			}
			else if (e.ModulID == ModuliID.LGS)
			{
				cm.StartProcces("http://" + Strings.Controls.LogosHomePage);
			}
			else if (e.ModulID == ModuliID.WEB)
			{
				cm.StartProcces("http://" + Strings.Controls.LoPolisHomePage);
			}
			else if (e.ModulID == ModuliID.ZDR)
			{
				var f = new Uc.ZdravstveniDom.frmNavodila();
				f.FormClosed += frmNavodila_FormClosed;
				f.Show();
				MinimizeWindow();
			}
			else if (e.ModulID == ModuliID.RES)
			{
				ucModulDodatnaIzbira.Fill(Strings.Controls.Restaurant, Properties.Resources.Mesto_restavracija, new string[] { ModuliID.ABO, ModuliID.DLP, ModuliID.KUH, ModuliID.VOB });
				postavi_ucModulDodatnaIzbira(ucMesto.lRestavracija.Location);
			}
			else if (e.ModulID == ModuliID.TMP)
			{
				string[] modulID = null;
				// The temple panel includes PRO only for users with the PRO or PRI right.
				if (cm.ModulPravicaFromUporab(ModuliID.PRO) || cm.ModulPravicaFromUporab(ModuliID.PRI))
				{
					modulID = new string[] { ModuliID.TPR, ModuliID.URN, ModuliID.PRO };
				}
				else
				{
					modulID = new string[] { ModuliID.TPR, ModuliID.URN };
				}
				ucModulDodatnaIzbira.Fill(Strings.Controls.Temple, Properties.Resources.Mesto_tempelj, modulID);
				postavi_ucModulDodatnaIzbira(ucMesto.lTempelj.Location);
			}
			else if (e.ModulID == ModuliID.SOD)
			{
				ucModulDodatnaIzbira.Fill(Strings.Controls.School, Properties.Resources.Mesto_sola, new string[] { ModuliID.DNV, ModuliID.SOL });
				postavi_ucModulDodatnaIzbira(ucMesto.lSola.Location);
			}
			else if (e.ModulID == ModuliID.OSK)
			{
				try
				{
					Process p = new Process();
					p.StartInfo.FileName = "osk.exe";
					p.Start();
				}
				catch { }
			}
			else if (e.ModulID != null)
			{
				if (StartProgram(e.ModulID, e.Pravica)) MinimizeWindow();
			}
			
			this.Cursor = Cursors.Default;
		}

		private void frmNavodila_FormClosed(object sender, FormClosedEventArgs e)
		{
			PrikaziOkno();
		}

		/// <summary>
		/// Places the sub-choice panel 21 pixels up and left of the label and keeps it inside
		/// pMain. With pMain at (0,39) and 750 wide, and a 248-wide panel: a label at X=300 gives
		/// 279, which fits, but a label at X=700 gives 679, and 679+248 is more than 750, so X
		/// becomes 750-248=502. Y is handled the same way, with pMain's offset of 39 added.
		/// </summary>
		private void postavi_ucModulDodatnaIzbira(Point p)
		{
			p.X += pMain.Location.X - 21;
			if (p.X < pMain.Location.X)
			{
				p.X = pMain.Location.X;
			}
			else if (p.X + ucModulDodatnaIzbira.Width > pMain.Location.X + pMain.Width)
			{
				p.X = pMain.Location.X + pMain.Width - ucModulDodatnaIzbira.Width;
			}

			p.Y += pMain.Location.Y - 21;
			if (p.Y < pMain.Location.Y)
			{
				p.Y = pMain.Location.Y;
			}
			else if (p.Y + ucModulDodatnaIzbira.Height > pMain.Location.Y + pMain.Height)
			{
				p.Y = pMain.Location.Y + pMain.Height - ucModulDodatnaIzbira.Height;
			}

			ucModulDodatnaIzbira.Location = p;
			// BringToFront keeps the panel above pMain, which it overlaps once it is moved into
			// pMain's area.
			ucModulDodatnaIzbira.BringToFront();
			ucModulDodatnaIzbira.Visible = true;
		}



		private void ucMesto_Click(object sender, EventArgs e)
		{
			ucModulDodatnaIzbira.Visible = false;
		}

		/// <summary>
		/// Returns true only when a process has started. The checks run in order: is the module
		/// already running, does the institution have the module, does the user have the right,
		/// then the module prerequisites. Each failure shows its own message, or none for
		/// prerequisites, and returns false.
		/// </summary>
		private Boolean StartProgram(string ModulID, string PravicaID)
		{
			if (LoPolisProcess.AliTaModulTece(ModulID))
			{
				MessageBox.Show(Strings.Controls.Module + " " + cm.ModulName(ModulID) + " " + Strings.Controls.IsAlreadyInUse + "!", Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else if (!PreveriZaReklamo(ModulID, PravicaID))
			{
				var r = new Uc.Reklama.frmReklama(ModulID, Strings.Controls.YourSchoolDoesNotHaveAccessToTheModule + ". " + Strings.Controls.LoPolisContact + ".");
				r.ShowDialog();
			}
			else if (!PreveriPravice(ModulID, PravicaID))
			{
				var r = new Uc.Reklama.frmReklama(ModulID, Strings.Controls.YouDoNotHaveAccessToTheModule + ".");
				r.ShowDialog();
			}
			else
			{
				if(!cm.PrerequisiteManager.CheckModulPrerequisite(ModulID)) return false;

				// BAN and VOB can ask for an executable path before the update step. Their stored
				// path then replaces the run path that UpdateFiles returned.
				if (ModulID == ModuliID.BAN) ProgramBankaPreveriPot();
				if (ModulID == ModuliID.VOB) ProgramVodenjeBlagaPreveriPot();

				// UpdateFiles sets style: 0 passes no arguments, 3 passes the user ID and
				// Z1/Z2, and 4 adds " 0". Any other value returns false without starting.
				int style;
				string run = Updater.UpdateFiles(ModulID, out style);
				// Lets the UI process pending messages after the update step has run.
				Application.DoEvents();
				
				if (ModulID == ModuliID.BAN)
				{
					if (SettingsManager.BankaPot != null && SettingsManager.BankaPot.Length > 0)
					{
						run = SettingsManager.BankaPot;
					}
					else
					{
						return false;
					}
				}
				
				if (ModulID == ModuliID.VOB)
				{
					if (SettingsManager.SkladiscePot != null && SettingsManager.SkladiscePot.Length > 0)
					{
						run = SettingsManager.SkladiscePot;
					}
					else
					{
						return false;
					}
				}

				// Opening messages hides the new-messages label, even if the start later fails.
				if (ModulID == ModuliID.SPO) tsslMail.Visible = false;
				
				// POS always gets the four-argument form.
				if (ModulID == ModuliID.POS) style = 4;

				if (run != null && System.IO.File.Exists(run))
				{
					// Called with the run path just before the process is started.
					OldConfigFile.Dekodiraj(run);
					try
					{
						Process p = new Process();
						// Full path: under Mono (MONO_IOMAP) it turns the "\" separators into "/", else the
						// started module takes the parent folder as its own and finds no libraries.
						p.StartInfo.FileName = System.IO.Path.GetFullPath(run);
						switch (style)
						{
							case 0:
								p.StartInfo.Arguments = "";
								break;
							case 3:
								p.StartInfo.Arguments += cm.up.UporabID + " " + cm.up.Z1 + " " + cm.up.Z2;
								break;
							case 4:
								p.StartInfo.Arguments += cm.up.UporabID + " " + cm.up.Z1 + " " + cm.up.Z2 + " 0";
								break;
							default:
								return false;
						}

						// Without EnableRaisingEvents, Exited never fires and the process would
						// stay in ZagnaniModuli. Exited comes through this form on the UI thread,
						// after the Add below, even when the module ends at once.
						p.EnableRaisingEvents = true;
						p.SynchronizingObject = this;
						p.Exited += new EventHandler(ZagnanModulIzhod);
						p.Start();
						ZagnaniModuli.Add(p);
					}
					catch (Exception ex)
					{
						// A start failure is passed to the global exception handler, and the user
						// is told the module cannot run.
						Program.Application_ThreadException(ex);
						MessageBox.Show(Strings.Controls.Module + " " + cm.ModulName(ModulID) + " " + Strings.Controls.ItCanNotBeRun + ".", Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
				}
				else
				{
					return false;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Institution-level check of the right. A false result shows the advert that the school
		/// lacks the module.
		/// </summary>
		private bool PreveriZaReklamo(string ModulID, string PravicaID)
		{
			return cm.ModulPravicaAliImaUstanovaModul(PravicaID);
		}

		/// <summary>
		/// User-level check of the right. A false result shows the advert that the user has no
		/// access.
		/// </summary>
		private bool PreveriPravice(string ModulID, string PravicaID)
		{
			return cm.ModulPravica(PravicaID);
		}

		/// <summary>
		/// With no stored path, asks for an .exe. Cancelling leaves the path empty, and
		/// StartProgram then returns false for BAN. A stored path without ".EXE" in any letter case
		/// is treated as a folder, so "C:\Banka" becomes "C:\Banka\SOLAW.exe".
		/// </summary>
		private void ProgramBankaPreveriPot()
		{
			string RunPatch = SettingsManager.BankaPot;
			if (RunPatch == null || RunPatch.Length < 1)
			{
				OpenFileDialog ofiledialog = new OpenFileDialog();
				ofiledialog.AddExtension = true;
				ofiledialog.CheckFileExists = true;
				ofiledialog.Multiselect = false;
				ofiledialog.Filter = "EXE files|*.exe";
				ofiledialog.Title = Strings.Controls.SelectFileToStartModuleBank;
				if (ofiledialog.ShowDialog() == DialogResult.OK)
				{
					SettingsManager.BankaPot = ofiledialog.FileName;
				}
				else
				{
					MessageBox.Show(Errors.SelectFileToStartModuleBankNotOk, Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				if (!RunPatch.ToUpper().Contains(".EXE")) SettingsManager.BankaPot = RunPatch + "\\SOLAW.exe";
			}
		}

		/// <summary>
		/// Same prompt for VOB. A stored path is used as it stands, without appending a file name.
		/// </summary>
		private void ProgramVodenjeBlagaPreveriPot()
		{
			string SkladisceRunPatch = SettingsManager.SkladiscePot;
			if (SkladisceRunPatch == null || SkladisceRunPatch.Length < 1)
			{
				OpenFileDialog ofiledialog = new OpenFileDialog();
				ofiledialog.AddExtension = true;
				ofiledialog.CheckFileExists = true;
				ofiledialog.Multiselect = false;
				ofiledialog.Filter = "EXE files|*.exe";
				ofiledialog.Title = Strings.Controls.SelectFileToStartModuleRestaurant;
				if (ofiledialog.ShowDialog() == DialogResult.OK)
				{
					SettingsManager.SkladiscePot = ofiledialog.FileName;
				}
				else
				{
					MessageBox.Show(Errors.SelectFileToStartModuleRestaurantNotOk, Errors.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Exited handler for module processes. It drops the process from ZagnaniModuli, releases
		/// the Process object, and brings the main form back.
		/// </summary>
		private void ZagnanModulIzhod(object sender, EventArgs e)
		{
			try
			{
				ZagnaniModuli.Remove((Process)sender);
				((Process)sender).Close();
				// Exited comes on the UI thread (SynchronizingObject). Errors, such as a disposed
				// form, are ignored.
				this.Invoke(new ModulZapriEventArgs(this.PrikaziOkno));
			}
			catch { }
		}

		private void PrikaziOkno()
		{
			// Show comes first because minimizing may have hidden the form. Setting WindowState
			// alone would not bring it back. Mono raises Resize inside Show while WindowState is still
			// Minimized, so frmMain_Resize must not hide the form again then.
			prikazujem = true;
			base.Show();
			prikazujem = false;
			this.WindowState = FormWindowState.Normal;
			this.BringToFront();
			this.Activate();
		}

		#endregion

		#endregion

		#region lastnosti
		/// <summary>
		/// Switches between the city view and the tiles. Both sit at the same location, so exactly
		/// one is visible.
		/// </summary>
		public bool ModulesAsTiles
		{
			get { return modulesAsTiles; }
			set
			{
				modulesAsTiles = value;
				ucMesto.Visible = !modulesAsTiles;
				ucModuliPloscice.Visible = modulesAsTiles;
			}
		}
		#endregion

		#region spremenljivke
		/// <summary>
		/// Read in frmMain_Resize. It is toggled from the tray menu and loaded from the settings in
		/// Fill.
		/// </summary>
		public bool hideWhenMinimized;
		/// <summary>
		/// When false, MinimizeWindow leaves the form as it is after a module starts.
		/// </summary>
		public bool allowWindowMinimized;
		private bool modulesAsTiles;
		/// <summary>
		/// True only while PrikaziOkno is calling Show. It stops frmMain_Resize from hiding the
		/// form during that call.
		/// </summary>
		private bool prikazujem;
		private Int16 selectedSchoolYear;
		#endregion
	}
}
