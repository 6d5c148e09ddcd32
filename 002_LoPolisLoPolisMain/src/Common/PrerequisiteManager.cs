/*
 * Checks whether the components listed by dbo.GetLoPolisPrerequisite (queried with cm.db.UpID as
 * @UserID) are present, by looking up the registry keys named in each row. The table is loaded
 * once on first use and gets an extra Image column. At the same moment its schema is cloned into
 * outputTable. AllInstalled runs the global check once and caches the result.
 * CheckModulPrerequisite returns true at once when that check passed; otherwise it tests one
 * module's rows, collects the missing ones with pictures into outputTable and shows them in
 * frmPrerequisite.
 */
using LoPolis.LoPolisMain.Properties;
using LoPolis.LoPolisMain.Uc.Prerequisite;
using Logos.Mediator;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;

namespace LoPolis.LoPolisMain.Common
{
    class PrerequisiteManager
    {
        /// <summary>
        /// Null until AllInstalled is first read; after that it caches CheckPrerequisite's result,
        /// so later changes on the machine are not seen by this instance.
        /// </summary>
        private bool? allInstalled;
        public bool? AllInstalled
        {
            get 
            {
                if (!allInstalled.HasValue)
                    allInstalled = CheckPrerequisite();

                return allInstalled.Value;
            }
        }

        private DataTable loPolisPrerequisite;
        public DataTable LoPolisPrerequisite
        {
            get
            {
                if (loPolisPrerequisite == null)
                {
                    loPolisPrerequisite = cm.db.GetDataTable("SELECT * FROM dbo.GetLoPolisPrerequisite(@UserID);",
                        new Parameter("@UserID", System.Data.SqlDbType.Int, cm.db.UpID));


                    // Added after loading so SetImage can cache a decoded picture per row; it
                    // starts as DBNull in every row.
                    loPolisPrerequisite.Columns.Add("Image", typeof(Image));
                    // Clone copies only the schema, including Image, so ItemArray copies fit; this
                    // is the only place outputTable is created, and reading AllInstalled at the
                    // start of CheckModulPrerequisite reaches this getter first.
                    outputTable = loPolisPrerequisite.Clone();
                }

                return loPolisPrerequisite;
            }
            // Replacing the table neither adds the Image column, rebuilds outputTable nor resets
            // the cached AllInstalled result.
            set
            {
                loPolisPrerequisite = value;
            }
        }

        private DataTable outputTable;

        /// <summary>
        /// Preveri vse potrebne komponente za delovanje LoPolis-a
        /// </summary>
        /// <returns>True, če je vse namešceno</returns>
        private bool CheckPrerequisite()
        {
            DataView dv = new DataView(LoPolisPrerequisite, GetFilterString(), "", DataViewRowState.CurrentRows);

            bool runningOn64bit = cm.Is64bit.Value;
            
            // One LoPolisPrerequisiteID can occur in several rows, so each ID is tested only for
            // its first row; the cast requires the column to hold Int16 values.
            List<short> itemsChecked = new List<short>();
            for (int i = 0; i < dv.Count; i++)
            {
                if (!itemsChecked.Contains((short)dv[i]["LoPolisPrerequisiteID"]))
                {
                    itemsChecked.Add((short)dv[i]["LoPolisPrerequisiteID"]);

                    // Returns at the first missing prerequisite, so the remaining rows are not
                    // looked up.
                    if (!CheckRegistry(runningOn64bit, dv[i]["RegistryKeyName"], dv[i]["RegistryValueName"], dv[i]["RegistryKeyName2"], dv[i]["RegistryValueName2"]))
                        return false;
                }
            }

            return true;
        }

        private string GetFilterString()
        {
            // A 64-bit run keeps rows with bitness ID 1 or 3 and any other run keeps 1 or 2,
            // written as a DataView RowFilter expression.
            string filterString = "OperatingSystemBitnessID = 1 OR OperatingSystemBitnessID = 3";
            if (!cm.Is64bit.Value)
                filterString = "OperatingSystemBitnessID = 1 OR OperatingSystemBitnessID = 2";

            return filterString;
        }

        public bool CheckModulPrerequisite(string ModulID)
        {
            if (AllInstalled == true)
                return true;

            // outputTable is reused across calls, so an earlier module's rows are cleared first.
            if (outputTable != null)
                outputTable.Rows.Clear();

            bool runningOn64bit = cm.Is64bit.Value;

            // The parentheses matter because AND binds tighter than OR: for ModulID 5 on 64-bit,
            // without them every bitness-3 row of any module would also match.
            DataView dv = new DataView(LoPolisPrerequisite, "ModulID = '" + ModulID + "' AND (" + GetFilterString() + ")", "", DataViewRowState.CurrentRows);


            for (int i = 0; i < dv.Count; i++)
            {
                // Unlike CheckPrerequisite, rows are not deduplicated here, so each missing row is
                // listed.
                if (!CheckRegistry(runningOn64bit, dv[i]["RegistryKeyName"], dv[i]["RegistryValueName"], dv[i]["RegistryKeyName2"], dv[i]["RegistryValueName2"]))
                {
                    // The picture is set on the source row first so the copied ItemArray carries
                    // it.
                    SetImage(dv[i].Row);

                    outputTable.Rows.Add(dv[i].Row.ItemArray);

                }
            }

            if (outputTable.Rows.Count > 0)
            {
                // The dialog is modal, so false is returned only after the user closes the list.
                frmPrerequisite frmPrerequisite = new frmPrerequisite(outputTable);
                frmPrerequisite.ShowDialog();


                return false;
            }

            return true;


        }

        private void SetImage(DataRow dr)
        {
            // A picture already decoded for this row is kept, so the bytes are decoded at most
            // once.
            if (dr["Image"] != DBNull.Value)
                return;

            if (dr["LoPolisPrerequisiteImage"] == DBNull.Value)
            {
                dr["Image"] = Resources.Navodila_ni_slike;
            }
            else
            {
                // The MemoryStream is left open because an Image from Image.FromStream keeps
                // reading its stream.
                dr["Image"] = (Bitmap)Image.FromStream(new MemoryStream((byte[])dr["LoPolisPrerequisiteImage"]));
            }
        }
        /// <summary>
        /// Preveri obstoj Registry keya in prebere vrednost Registry Valuea
        /// </summary>
        private bool CheckRegistry(bool Is64bit, object RegistryKeyName, object RegistryValueName, object RegistryKeyName2, object RegistryValueName2)
        {
            // On 64-bit a set RegistryKeyName2 makes the second pair replace the first; otherwise
            // only the first pair is checked.
            if (Is64bit)
            {
                if (RegistryKeyName2 != DBNull.Value)
                {
                    if (!CheckRegistry(RegistryKeyName2, RegistryValueName2))
                        return false;
                }
                else if (!CheckRegistry(RegistryKeyName, RegistryValueName))
                    return false;
            }
            else if (!CheckRegistry(RegistryKeyName, RegistryValueName))
                return false;

            return true;
        }

        /// <summary>
        /// Preveri obstoj Registry keya in prebere vrednost Registry Valuea
        /// </summary>
        private bool CheckRegistry(object keyName, object valueName)
        {
            // A missing key or value name counts as installed, so a row without registry data
            // never blocks.
            if (keyName == null || valueName == null || keyName == DBNull.Value || valueName == DBNull.Value)
                return true;

            object registryValue = null;

            try
            {
                // Only presence is tested; with defaultValue null, both a missing key and a
                // missing value yield null.
                registryValue = Microsoft.Win32.Registry.GetValue((string)keyName, (string)valueName, null);
            }
            catch
            {
            }

            // An exception in the lookup leaves registryValue null, so a failed read counts as not
            // installed.
            if (registryValue == null)
                return false;

            return true;
        }
    }
}
