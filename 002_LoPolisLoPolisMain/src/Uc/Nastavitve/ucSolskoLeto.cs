/*
 * Lets the user pick the working school year, create a new school year for a chosen organization,
 * re-run the refresh step and save a days setting. The constructor calls Fill. Fill checks several
 * guards, builds the year list, selects the saved year and sets which controls are visible. NotNow
 * stays true while Fill runs, so selection changes made there are not saved. Once Fill finishes, a
 * user's pick is written to SettingsManager.SchoolYear and SolskoLetoSprememba is raised. The two
 * procedure buttons disable themselves through LockControl while their stored procedure runs, then
 * show any @Message it returns.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Logos.Mediator;

namespace LoPolis.LoPolisMain.Uc.Nastavitve
{
    public partial class ucSolskoLeto : System.Windows.Forms.UserControl
    {
        #region Delegates

        /// <summary>
        /// Receives the display text of the chosen year, such as "2021/22".
        /// </summary>
        public delegate void SolskoLetoSpremembaHandler(string solskoLeto);

        #endregion

        #region Events

        public event SolskoLetoSpremembaHandler SolskoLetoSprememba;

        #endregion

        #region Variables

        /// <summary>
        /// Blocks cbSolskoLeto_SelectedValueChanged while Fill is binding or selecting. If Fill
        /// returns early at a guard, it stays true, so selection changes are never saved.
        /// </summary>
        private bool NotNow = true;

        /// <summary>
        /// One row per year, with a short ID and a "yyyy/yy" Name; it is the combo's data source.
        /// </summary>
        private System.Data.DataTable DtSchoolYear;

        #endregion

        #region Constructor

        public ucSolskoLeto()
        {
            InitializeComponent();
            // Runs before the Load event, so Load later replaces the captions and reads the days
            // value.
            Fill();
        }

        #endregion

        #region Fill

        private void Fill()
        {
            NotNow = true;

            // Each guard returns while NotNow is still true and leaves the combos unbound.
            if (!cm.NewProgram) return;
            if(!cm.ModulPravica("SLT")) return;
            if (cm.FirstSchoolYear < 1995 || cm.CurrentSchoolYear < 2000) return;
            if (cm.FirstSchoolYear > cm.CurrentSchoolYear) return;

            // Picks the later of cm.LastSchoolYear and cm.CurrentSchoolYear, ignoring a zero or
            // smaller LastSchoolYear. LastSchoolYear 2025 with current 2024 gives 2025;
            // LastSchoolYear 0 gives 2024.
            short LastSchoolYear = (cm.LastSchoolYear > 0 && cm.LastSchoolYear > cm.CurrentSchoolYear) ? cm.LastSchoolYear : cm.CurrentSchoolYear;

            FillComboBox(LastSchoolYear);
                
            try
            {
                // Uses the saved year, or the current year when none is saved (0). NotNow is still
                // true, so the change event this triggers does nothing; if the value cannot be
                // set, the error is swallowed.
                cbSolskoLeto.SelectedValue = (LoPolis.LoPolisMain.Common.SettingsManager.SchoolYear != 0 ? LoPolis.LoPolisMain.Common.SettingsManager.SchoolYear : cm.CurrentSchoolYear);
            }
            catch { }

            // This first-row id drives both the type query and the administrator check below.
            int OrganizationID = (int)cm.Catalogue.UserOrganizationsForNewSchoolYear.Rows[0]["UstanovaIDnad"];

            // Returns a bit that is 1 when the organization's UstanovaVrstaID equals the literal
            // in the query; the result is null when no row matches.
            object o = cm.db.Scalar(
               "SELECT TOP 1 CASE WHEN UstanovaVrstaID = 89 THEN CAST(1 AS BIT) ELSE CAST(0 AS BIT) END AS IsOS\r\n" +
               "                                                   FROM   dbo.Ustanova\r\n" +
               "                                                   WHERE (UstanovaID = @orgID);",
               new Parameter("@orgID", OrganizationID));

            // Whether this button is visible also selects which confirmation text
            // bNewSchoolYear_Click shows.
            if (o != null && (bool)o)
            {
                bNewSchoolYearRefresh.Visible = false;
            }
            else
            {
                bNewSchoolYearRefresh.Visible = true;

            }

            // The whole new-school-year group is visible only to administrators of that
            // organization.
            if (!cm.IsAdministrator(OrganizationID))
            {
                groupBox1.Visible = false;
            }
            else
            {
                groupBox1.Visible = true;
            }
            NotNow = false;
        }

        private void FillComboBox(short lastSchoolYear)
        {
            // Once the organization combo is bound, a later call leaves both combos as they are.
            if (cbOrganization.DataSource != null) return;

            DtSchoolYear = new DataTable("SchoolYear");
            DtSchoolYear.Columns.Add("ID", typeof(short));
            DtSchoolYear.Columns.Add("Name", typeof(string));
            DataRow dr = null;

            try
            {
                // With FirstSchoolYear 2020 and lastSchoolYear 2022, this adds rows 2020
                // "2020/21", 2021 "2021/22" and 2022 "2022/23". Substring(2,2) keeps the last two
                // digits of the following year.
                for (short i = cm.FirstSchoolYear; i < lastSchoolYear + 1; i++)
                {
                    dr = DtSchoolYear.NewRow();
                    dr[0] = i;
                    dr[1] = (i.ToString() + "/" + System.Convert.ToString(i + 1).Substring(2,2));
                    DtSchoolYear.Rows.Add(dr);
                }
            }
            catch { return; }
            try
            {
                // Display and value members are set before DataSource, so binding uses the right
                // columns at once.
                cbSolskoLeto.DisplayMember = "Name";
                cbSolskoLeto.ValueMember = "ID";
                cbSolskoLeto.DataSource = DtSchoolYear;
            }
            catch { }

    
            cbOrganization.DataSource = cm.Catalogue.UserOrganizationsForNewSchoolYear;
            cbOrganization.DisplayMember = "Name";
            cbOrganization.ValueMember = "ID";
            
        }
        #endregion

        #region Events

        private void cbSolskoLeto_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (NotNow) return;
            try
            {
                // SelectedValue is the boxed short from the ID column. If the cast fails, the
                // catch skips both the save and the event.
                LoPolis.LoPolisMain.Common.SettingsManager.SchoolYear = (short)cbSolskoLeto.SelectedValue;
                if (SolskoLetoSprememba != null) SolskoLetoSprememba(cbSolskoLeto.Text);
            }
            catch { }
        }

        private void bNewSchoolYear_Click(object sender, System.EventArgs e)
        {
            
            #region Vprašaj

            string       OstaliOpomniki = string.Empty;

            // The suggested year is always cm.CurrentSchoolYear + 1, whatever the combo shows.
            // Current 2024 gives "2025/26".
            short newSchoolYear = (short)(cm.CurrentSchoolYear + 1);
            string SugSolskoLeto = newSchoolYear.ToString() + "/" + System.Convert.ToString(newSchoolYear + 1).Substring(2, 2);

            // Picks one of two explanatory texts, depending on the refresh-button visibility set
            // in Fill.
            if (bNewSchoolYearRefresh.Visible)
            {
                OstaliOpomniki = "?\r\n\r\n" +
                    "Prenos podatkov:\r\n" +
                    "-\tprenesli se bodo programi, predmetniki,\r\n" +
                    "-\tprenesejo se nastavitve redovalnice, sklopi in vsebine.\r\n" +
                    "Prenos dijakov:\r\n" +
                    "-\tpozitivni (ki imajo oznako »napreduje«) se prenesejo v višji letnik in oddelek,\r\n" +
                    "-\tnegativni (ne napreduje) pa se prenesejo med nerazporejene – letnik se jim ne poveča,\r\n" +
                    "-\tdijaki zaključnih letnikov: negativni se prenesejo med nerazporejene, pozitivni se ne prenesejo v novo šolsko leto.\r\n" +
                    "Predmeti za izbiranje se dijakom prenesejo, v kolikor ima predmet ure izvajanja tudi v  naslednjem šol.letu.\r\n" +
                    "Prenesejo se aktivni zaposleni in kaj kdo uči.";
            }
            else
            {
                OstaliOpomniki = "?\r\n\r\n" +
                    "Prenos podatkov:\r\n" +
                    "-\tprenesli se bodo programi, predmetniki,\r\n" +
                    "-\tprenesejo se nastavitve redovalnice in vsebine za opisne ocene.\r\n" +
                    "Prenos učencev:\r\n" +
                    "-\tvsi učenci napredujejo v višji razred,\r\n" +
                    "-\tučenci devetih razredov se ne prenašajo v naslednje šolsko leto\r\n" +
                    "-\totroci v vrtcu se preselijo, a ne spremenijo oddelkov.\r\n" +
                    "Prenos skupin:\r\n" +
                    "-\tprenesejo se vse skupine, če ima predmet ure izvajanja tudi v višjem razredu,\r\n" +
                    "-\tne prenašajo se skupine izbirnih predmetov.\r\n" +
                    "Prenesejo se vsi zaposleni, kaj kdo uči in razredniki.\r\n" +
                    "\r\n" +
                    "Enak prenos naredite tudi za podružnice!";

            }

            // Cancel returns before anything is locked or run.
            if (MessageBox.Show(LoPolis.LoPolisMain.Strings.Controls.DoYouWantToMakeNewSchoolYear
                   + " " + SugSolskoLeto + OstaliOpomniki,
                                LoPolis.LoPolisMain.Strings.Errors.Warning, System.Windows.Forms.MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel) return;
            #endregion

            LockControl(true);

            // Generate new school year
            string sentMessgaes = "";
            // With no organization chosen, only a prompt is shown; no procedure runs and the
            // splash is not shown.
            if (cbOrganization.SelectedValue == null || cbOrganization.SelectedValue == DBNull.Value)
            {
                sentMessgaes = LoPolis.LoPolisMain.Strings.Controls.SelectOrganization + ".";
            }
            else
            {
                

                try
                {
                    // Sets two status lines on the splash and shows it; any failure is ignored so
                    // that creation still proceeds.
                    cm.FrmSplashScreen.OsveziStatus(LoPolisMain.Strings.Controls.NewSchoolYearIsInTheProccess, 1);
                    cm.FrmSplashScreen.OsveziStatus(LoPolisMain.Strings.Controls.WaitAminute, 2);
                    cm.FrmSplashScreen.Show();
                }
                catch { }
                Parameter[] outParams = {
                    new Parameter("@Message", SqlDbType.NVarChar, "")
                };
                Parameter[] sqlParams = {
                                    new Parameter("@OrganizationID", SqlDbType.Int, cbOrganization.SelectedValue),
                                     new Parameter("@UserIDCreated", SqlDbType.Int, cm.db.UpID)
                };

                // Fills outParams[0] with the procedure's @Message output.
                cm.db.ExecuteProcedure("NewSchoolYearPhase2FirstCall", sqlParams, ref outParams);



                // A null or DBNull message becomes empty, so no box is shown.
                sentMessgaes = (outParams[0].Value == null 
                    || outParams[0].Value == DBNull.Value) 
                    ? "" : outParams[0].Value.ToString();
            }
            try
            {
                // Runs on both branches; closing a splash that was never shown is caught.
                cm.FrmSplashScreen.Close();
            }
            catch { }

            if (sentMessgaes != null && sentMessgaes.Length > 0)
            {
                System.Windows.Forms.MessageBox.Show(sentMessgaes, LoPolis.LoPolisMain.Strings.Errors.Warning, 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            // Re-enables the buttons only after the message box has been dismissed.
            LockControl(false);
            
        }

        /// <summary>
        /// Follows the same flow as bNewSchoolYear_Click, but calls NewSchoolYearPhase2Refresh and
        /// shows no splash.
        /// </summary>
        private void bNewSchoolYearRefresh_Click(object sender, System.EventArgs e)
        {
            #region ask
            if (MessageBox.Show(LoPolis.LoPolisMain.Strings.Controls.DoYouWantToRefreshSchoolYearData + "?"
                + "\r\n\r\n" + LoPolis.LoPolisMain.Strings.Controls.SchoolYearRefreshWarning + ".",
                                LoPolis.LoPolisMain.Strings.Errors.Warning, System.Windows.Forms.MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel) return;
            #endregion

            LockControl(true);

            string sentMessgaes = "";
            if (cbOrganization.SelectedValue == null || cbOrganization.SelectedValue == DBNull.Value)
            {
                sentMessgaes = LoPolis.LoPolisMain.Strings.Controls.SelectOrganization + ".";
            }
            else
            {
                Parameter[] outParams = {
                    new Parameter("@Message", SqlDbType.NVarChar, "")
                };
                Parameter[] sqlParams = {
                                    new Parameter("@OrganizationID", SqlDbType.Int, cbOrganization.SelectedValue),
                                    new Parameter("@UserIDCreated", SqlDbType.Int, cm.db.UpID)
                };

                cm.db.ExecuteProcedure("NewSchoolYearPhase2Refresh", sqlParams, ref outParams);

                sentMessgaes = (outParams[0].Value == null
                    || outParams[0].Value == DBNull.Value)
                    ? "" : outParams[0].Value.ToString();

            }

            if (sentMessgaes != null && sentMessgaes.Length > 0)
            {
                System.Windows.Forms.MessageBox.Show(sentMessgaes, LoPolis.LoPolisMain.Strings.Errors.Warning,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            LockControl(false);
        }

        #endregion


        #region LockControl

        /// <summary>
        /// Touches only the two procedure buttons and the cursor; the combos and the save button
        /// stay usable.
        /// </summary>
        private void LockControl(bool lockC)
        {
            bNewSchoolYear.Enabled 
                = bNewSchoolYearRefresh.Enabled = !lockC;

            this.Cursor = lockC ? Cursors.WaitCursor : Cursors.Default;
        }
        #endregion


        private void ucSolskoLeto_Load(object sender, EventArgs e)
        {
            gbSolskoLeto.Text = LoPolis.LoPolisMain.Strings.Controls.SchoolYear;
            lSolskoLeto_.Text = LoPolis.LoPolisMain.Strings.Controls.CurrentlySelectedSchoolYear + ":";

            groupBox1.Text = LoPolis.LoPolisMain.Strings.Controls.NewSchoolYear;
            label1.Text = LoPolis.LoPolisMain.Strings.Controls.Organization + ":";
            bNewSchoolYear.Text = LoPolis.LoPolisMain.Strings.Controls.CreateSchoolYear;
            bNewSchoolYearRefresh.Text = LoPolis.LoPolisMain.Strings.Controls.RefreshData;

            gbMaxSchoolYearFrom.Text = LoPolis.LoPolisMain.Strings.Controls.NewSchoolYearSetting2;
            lSaveNewSchoolYearSetting.Text = LoPolis.LoPolisMain.Strings.Controls.NewSchoolYearSetting;
            bSaveNewSchoolYearSetting.Text = LoPolis.LoPolisMain.Strings.Controls.Save;

            // Number of days before the school year starts from which the last created school year is used.
            Object ret = cm.db.Scalar("SELECT MaxSchoolYearInEffectFrom FROM Ustanova WHERE UstanovaID = @OrganizationID", new Parameter("@OrganizationID",cm.UstanovaID));
            // A NULL column shows as 0.
            if (ret == DBNull.Value)
            {
                nudNumberOfDays.Value = 0;
            }
            else
            {
                // The unboxing cast requires a byte value; it fits the control's 0–255 range.
                nudNumberOfDays.Value = (byte) ret;
            }

        }

        private void bSaveNewSchoolYearSetting_Click(object sender, EventArgs e)
        {
            // Stores the control's value, which is 0–255 because of the designer limits, for
            // cm.UstanovaID through SetMaxSchoolYearInEffectFrom.
            cm.db.Execute("EXEC SetMaxSchoolYearInEffectFrom " + cm.UstanovaID + ", " + nudNumberOfDays.Value);
        }
    }
}
