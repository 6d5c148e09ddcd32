/*
 * Loads module, organization and permission data from the database on first use and keeps each
 * result in a field for later reads. The cm.NewProgram flag picks which query or type code several
 * getters use. The organization getters feed the permission getter: reading UstanovaNaziv builds a
 * list of organization IDs, and AdministratorPravice passes that list to a query. Moduli is the
 * base table for the other module views. The permission checks, UserModules, TilesModules and
 * GetSubModules all filter or look up rows in it rather than querying again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Logos_RC.DB;
using Logos.Mediator;
using System.Windows.Forms;
using Logos_RC;

namespace LoPolis.LoPolisMain.Common
{
    /// <summary>
    /// Every cached property works the same way: its getter queries only while the field is null,
    /// and its setter replaces the field. Setting a property to null therefore makes the next read
    /// query again.
    /// </summary>
    class Catalogue
    {
        /// <summary>
        /// Read only by the UstanovaNaziv getter, and only when cm.NewProgram is false.
        /// </summary>
        int ustanovaID;
        string ustanovaNaziv;

        short letoTekoce = 2007;
        DataTable moduli;
        DataTable modulEXEdatoteka;
        DataTable modulHELPdatoteka;
        DataTable modulReklamaDatoteka;
        DataTable moduliOpis;
        string administratorPravice;
        /// <summary>
        /// Organization IDs joined with ", ", for example "5, 9". Only the UstanovaNaziv getter
        /// writes it, and AdministratorPravice reads it.
        /// </summary>
        string userOrganizationString;
        DataTable userOrganizationsForNewSchoolYear;
        DataTable userModules;
        DataTable tilesModules;
        DataTable userOrganizationsDt;

        /// <summary>
        /// Only stores the two values; every table and string is loaded later, on first read of its
        /// property.
        /// </summary>
        public Catalogue(int ustID, short leto)
        {
            ustanovaID = ustID;
            letoTekoce = leto;
        }

        public DataTable UserOrganizations
        {
            get
            {
                if (userOrganizationsDt == null)
                    userOrganizationsDt = cm.db.GetDataTable("SELECT * FROM dbo.GetUserOrganizations(@UserID);", new Parameter("@UserID", SqlDbType.Int, cm.up.UporabID));
                return userOrganizationsDt;
            }
            set
            {
                // Compares references, so assigning the same table object again does nothing.
                if (userOrganizationsDt == value) return;
                userOrganizationsDt = value;
            }
        }

        public string UstanovaNaziv
        {
            get
            {
                if (ustanovaNaziv == null)
                {
                    // When cm.NewProgram is set, the name is built from every organization of the
                    // user. Otherwise it is the short name, or the full name, of the single
                    // ustanovaID organization.
                    if (cm.NewProgram)
                    {
                        ustanovaNaziv = "";
                        userOrganizationString = "";
                        // Rows with a NULL Naziv are skipped for both strings, so their IDs are
                        // left out as well. For rows (5,"A"), (7,NULL), (9,"B") this gives
                        // ustanovaNaziv "A, B" and userOrganizationString "5, 9". With no rows
                        // both strings stay "", and that empty result is cached.
                        for (int i = 0; i < UserOrganizations.Rows.Count; i++)
                        {
                            if (UserOrganizations.Rows[i]["Naziv"] != DBNull.Value)
                            {
                                userOrganizationString += userOrganizationString.Length == 0 ? UserOrganizations.Rows[i]["UstanovaID"].ToString() : ", " + UserOrganizations.Rows[i]["UstanovaID"].ToString();
                                ustanovaNaziv += ustanovaNaziv.Length == 0 ? UserOrganizations.Rows[i]["Naziv"].ToString() : ", " + UserOrganizations.Rows[i]["Naziv"].ToString();
                            }
                        }
                    }
                    else
                        ustanovaNaziv = cm.db.Scalar("SELECT ISNULL(NazivKrat, Naziv) AS Naziv FROM Ustanova WHERE (UstanovaID = @UstanovaID);", new Parameter("@UstanovaID", SqlDbType.Int, ustanovaID)).ToString();
                }
                return ustanovaNaziv;
            }
            set
            {
                if (ustanovaNaziv == value) return;
                ustanovaNaziv = value;
            }
        }

        public string AdministratorPravice
        {
            get
            {
                if (administratorPravice == null)
                {
                    // Starting from "" means a result with no rights is still cached and not
                    // queried again.
                    administratorPravice = "";
                    if (cm.NewProgram)
                    {
                        // Filled only by the UstanovaNaziv getter, so UstanovaNaziv is read first.
                        if (UstanovaNaziv != null && userOrganizationString != null && userOrganizationString.Length > 0)
                        {
                            DataTable dt = cm.db.GetDataTable("SELECT * FROM dbo.GetOrganizationModuls(@userOrganizationString);", new Parameter("@userOrganizationString", SqlDbType.NVarChar, userOrganizationString));
                            string rights = "";
                            // Module IDs are joined with ";" rather than the ", " used for
                            // organizations, so modules 3 and 12 give "3;12". Rows with a NULL
                            // ModulID are skipped.
                            for (int i = 0; i < dt.Rows.Count; i++)
                                if (dt.Rows[i]["ModulID"] != DBNull.Value)
                                    rights += rights.Length == 0 ? dt.Rows[i]["ModulID"].ToString() : ";" + dt.Rows[i]["ModulID"].ToString();

                            administratorPravice = rights;
                        }
                    }
                    else
                    {
                        object obj = cm.db.Scalar("SELECT ModulPravica FROM dbo.Ustanova WHERE (UstanovaID = @UstanovaID);", new Parameter("@UstanovaID", SqlDbType.Int, cm.UstanovaID));
                        // A DBNull value turns into "" through ToString, so a NULL column gives no
                        // rights, the same as a missing row.
                        if (obj != null) administratorPravice = obj.ToString();
                    }
                }
                return administratorPravice;
            }
            set
            {
                if (administratorPravice == value) return;
                administratorPravice = value;
            }
        }

        public DataTable ModulExeDatoteka
        {
            get
            {
                if (modulEXEdatoteka == null)
                {
                    // Both branches call the same function and differ only in the type code passed
                    // as @Tip.
                    if (cm.NewProgram)
                        modulEXEdatoteka = cm.db.GetDataTable("SELECT * FROM dbo.GetModulExeFile(@Tip);", new Parameter("@Tip", SqlDbType.TinyInt, (byte)e_ModulExedatotekaTip.Release), "ModulExeDatoteka");
                    else
                        modulEXEdatoteka = cm.db.GetDataTable("SELECT * FROM dbo.GetModulExeFile(@Tip);", new Parameter("@Tip", SqlDbType.TinyInt, (byte)e_ModulExedatotekaTip.Setup), "ModulExeDatoteka");

                    // The key on the first column lets callers look up rows with Rows.Find.
                    modulEXEdatoteka.PrimaryKey = new DataColumn[] { modulEXEdatoteka.Columns[0] };
                }
                return modulEXEdatoteka;
            }
            set
            {
                if (modulEXEdatoteka == value) return;
                modulEXEdatoteka = value;
            }
        }

        public DataTable ModulHELPdatoteka
        {
            get
            {
                if (modulHELPdatoteka == null)
                {
                    // Unlike the EXE and advertisement tables, no primary key is set here, so this
                    // table supports filtering but not Rows.Find.
                    if (cm.NewProgram)
                        modulHELPdatoteka = cm.db.GetDataTable("SELECT * FROM dbo.GetModulHelpFile(@Tip);", new Parameter("@Tip", SqlDbType.TinyInt, (byte)e_ModulHelpdatotekaTip.Release), "ModulHELPdatoteka");
                    else
                        modulHELPdatoteka = cm.db.GetDataTable("SELECT * FROM dbo.GetModulHelpFile(@Tip);", new Parameter("@Tip", SqlDbType.TinyInt, (byte)e_ModulHelpdatotekaTip.Setup), "ModulHELPdatoteka");
                }
                return modulHELPdatoteka;
            }
            set
            {
                if (modulHELPdatoteka == value) return;
                modulHELPdatoteka = value;
            }
        }

        public DataTable ModulReklamaDatoteka
        {
            get
            {
                if (modulReklamaDatoteka == null)
                {
                    if (cm.NewProgram)
                    {
                        modulReklamaDatoteka = cm.db.GetDataTable("SELECT * FROM dbo.GetModulAdvertisementFile(@Tip);", new Parameter("@Tip", SqlDbType.TinyInt, (byte)e_ModulAdvertisementTip.Release), "ModulReklamaDatoteka");
                    }
                    else
                        modulReklamaDatoteka = cm.db.GetDataTable("SELECT * FROM dbo.GetModulAdvertisementFile(@Tip);", new Parameter("@Tip", SqlDbType.TinyInt, (byte)e_ModulAdvertisementTip.Setup), "ModulReklamaDatoteka");
                    // Keyed on the first column, as with ModulExeDatoteka.
                    modulReklamaDatoteka.PrimaryKey = new DataColumn[] { modulReklamaDatoteka.Columns[0] };
                }
                return modulReklamaDatoteka;
            }
            set
            {
                if (modulReklamaDatoteka == value) return;
                modulReklamaDatoteka = value;
            }
        }

        public DataTable Moduli
        {
            get
            {
                if (moduli == null)
                {
                    // Rows with a ModulTypeID of 0 or less never enter the catalogue. That also
                    // keeps them out of UserModules, TilesModules, GetSubModules and the MustCheck
                    // lookups.
                    moduli = cm.db.GetDataTable(
                        @"SELECT ModulID, Ime, KratekOpis, ParentModulID, 
CheckIfOrganizationHasPermission, CheckIfUserHasPermission, CheckIfUserIsAdministrator, ModulTypeID, TileSort
FROM dbo._LoPolisMODUL WHERE ModulTypeID > 0;", "Moduli");
                    // The first selected column is ModulID, so this key is what the MustCheck
                    // methods use with Rows.Find.
                    moduli.PrimaryKey = new DataColumn[] { moduli.Columns[0] };
                }
                return moduli;
            }
            set
            {
                if (moduli == value) return;
                moduli = value;
            }
        }

        public bool MustCheckIfOrganizationHasPermission(string ModulID)
        {
            DataRow dr = Moduli.Rows.Find(ModulID);

            // An unknown module or a NULL flag counts as "check required".
            if (dr == null || dr["CheckIfOrganizationHasPermission"] == DBNull.Value) return true;

            return (bool)dr["CheckIfOrganizationHasPermission"];
        }

        public bool MustCheckIfUserHasPermission(string ModulID)
        {
            DataRow dr = Moduli.Rows.Find(ModulID);

            if (dr == null || dr["CheckIfUserHasPermission"] == DBNull.Value) return true;

            return (bool)dr["CheckIfUserHasPermission"];
        }

        public bool MustCheckIfUserIsAdministrator(string ModulID)
        {
            DataRow dr = Moduli.Rows.Find(ModulID);

            // Here the default is the opposite: an unknown module or a NULL flag means no
            // administrator check.
            if (dr == null || dr["CheckIfUserIsAdministrator"] == DBNull.Value) return false;

            return (bool)dr["CheckIfUserIsAdministrator"];
        }

        public DataTable ModuliOpis
        {
            get
            {
                if (moduliOpis == null)
                    moduliOpis = cm.db.GetDataTable("SELECT ModulID AS ID, Opis FROM dbo.MDS_Opis WHERE (Naziv IS NULL);", "ModuliOpis");

                return moduliOpis;
            }
            set
            {
                if (moduliOpis == value) return;
                moduliOpis = value;
            }
        }

        public DataTable UserOrganizationsForNewSchoolYear
        {
            get
            {
                if (userOrganizationsForNewSchoolYear == null)
                    userOrganizationsForNewSchoolYear = cm.db.GetDataTable("SELECT * FROM dbo.GetUserOrganizationsForNewSchoolYear(@UserID);", new Parameter("@UserID", SqlDbType.Int, cm.db.UpID));
                return userOrganizationsForNewSchoolYear;
            }
            set
            {
                if (userOrganizationsForNewSchoolYear == value) return;
                userOrganizationsForNewSchoolYear = value;
            }
        }

        public DataTable UserModules
        {
            get
            {
                if (userModules == null)
                {
                    // Clone copies only the columns, so the table starts empty and gets only
                    // permitted rows.
                    userModules = cm.Catalogue.Moduli.Clone();

                    // Only module types 1, 2, 3 and 6 are offered to the user. Each one is then
                    // kept only if cm.ModulPravica returns true for its ID.
                    DataView dv = new DataView(cm.Catalogue.Moduli, "ModulTypeID IN (1,2,3,6)", "", DataViewRowState.CurrentRows);

                    for (int i = 0; i < dv.Count; i++)
                        if (cm.ModulPravica(dv[i]["ModulID"].ToString())) userModules.Rows.Add(dv[i].Row.ItemArray);

                    // The key is set after the rows are filled, and it uses the ModulID column
                    // found by name.
                    userModules.PrimaryKey = new DataColumn[] { userModules.Columns["ModulID"] };
                }
                return userModules;
            }
            set
            {
                if (userModules == value) return;
                userModules = value;
            }
        }

        public DataTable TilesModules
        {
            get
            {
                if (tilesModules == null)
                {
                    // ToTable copies the view into a new table with its rows in TileSort order.
                    // Modules with a NULL TileSort get no tile.
                    tilesModules = new DataView(cm.Catalogue.Moduli, "TileSort IS NOT NULL", "TileSort", DataViewRowState.CurrentRows).ToTable();
                    tilesModules.PrimaryKey = new DataColumn[] { tilesModules.Columns["ModulID"] };
                }
                return tilesModules;
            }
            set
            {
                if (tilesModules == value) return;
                tilesModules = value;
            }
        }

        public string GetActivateModuleOnLoPolisStart()
        {
            object obj = cm.db.Scalar(@"SELECT ActivateModuleOnLoPolisStart
FROM         dbo.Uporab
WHERE     (UporabID = @UserID);", new Parameter("@UserID", SqlDbType.Int, cm.db.UpID));

            // Both a missing user row (null) and a NULL column (DBNull) make the method return
            // null.
            if (obj != null && obj != DBNull.Value)
                return obj.ToString();

            return null;
        }

        public List<string> GetSubModules(string ModulID)
        {
            // Matches the module itself and its direct children only; grandchildren are not
            // included. The view has no sort, so for a module "A" with children "A1" and "A2" the
            // list holds A, A1 and A2 in table order. An unknown ID gives an empty list.
            DataView dv = new DataView(Moduli, "ModulID = '" + ModulID + "' OR ParentModulID = '" + ModulID + "'", "", DataViewRowState.CurrentRows);
            List<string> list = new List<string>();
            for (int i = 0; i < dv.Count; i++)
                list.Add(dv[i]["ModulID"].ToString());

            return list;
        }
    }
}
