/*
 * Persists application and per-user settings as XML files, reading them back with
 * XmlHelper.GetXmlConfiguration and writing them with XmlHelper.Serialize. Column layouts for the
 * main grid and for cost recovery are stored as key, width and highlight flag, along with the
 * product version that wrote them. On load, each stored entry is rebuilt into a Column through
 * ColumnSource. A missing file gives an empty list or null rather than an error, so callers must
 * handle both. User settings and worksheet lists carry the user or staff id in their file names,
 * so an authenticated user is required before loading.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Providers
{
    public class XmlConfigurationProvider : ConfigurationProvider
    {
        #region XmlColumns

        public override string ColumnSettingsPath
        {
            get
            {
                return Path.Combine(GeneralUtilities.ApplicationDataDirectory, 
                                    "columns.xml");
            }
        }

        /// <summary>
        /// <see cref="ConfigurationProvider.GetColumns(Columns)"/>
        /// </summary>
        public override List<Column> GetColumns(Columns parent)
        {
            // A missing file gives an empty list, so a first run simply has no saved columns
            // instead of failing.
            if (!File.Exists(this.ColumnSettingsPath))
                return new List<Column>();

            XmlColumnCollection xColumns = XmlHelper.GetXmlConfiguration<XmlColumnCollection>(this.ColumnSettingsPath);

            var columns = new List<Column>();

            foreach (XmlColumn xColumn in xColumns.Columns)
            {
                // Unlike the cost recovery overload, the value from ColumnSource.GetColumn is
                // added without a null check.
                columns.Add(ColumnSource.GetColumn(parent, xColumn.Key, xColumn.Width, xColumn.HighlightWhenEntered));
            }

            return columns;
        }

        /// <summary>
        /// Starts from new Version(), which is 0.0, and keeps it when the file is missing or
        /// CreatedByVersion is empty. A string that is not a valid version makes the Version
        /// constructor throw.
        /// </summary>
        public override Version GetColoumnsVersion(string path)
        {
            Version version = new Version();

            if (File.Exists(path))
            {
                XmlColumnCollection xColumns = XmlHelper.GetXmlConfiguration<XmlColumnCollection>(path);
                if (!String.IsNullOrEmpty(xColumns.CreatedByVersion))
                    version = new Version(xColumns.CreatedByVersion);
            }
            return version;
        }

        public override void DeleteColumnsFile(string path)
        {
            File.Delete(path);
        }

        /// <summary>
        /// <see cref="ConfigurationProvider.SaveColumns()"/>
        /// </summary>
        public override void SaveColumns()
        {
            XmlColumnCollection xColumns = new XmlColumnCollection();
            // Stamps the file with the running product version so that GetColoumnsVersion can
            // later report which release wrote it.
            xColumns.CreatedByVersion = System.Windows.Forms.Application.ProductVersion;
            // Saves the current Application.Instance.Columns rather than a passed-in collection,
            // in enumeration order, which is the order GetColumns restores them in.
            foreach (Column column in Application.Instance.Columns)
            {
                xColumns.Columns.Add(new XmlColumn(column.Key, column.Width, column.HighlightWhenEntered));
            }

            XmlHelper.Serialize<XmlColumnCollection>(xColumns, this.ColumnSettingsPath);
        }

        #region Cost recovery

        public override List<Column> GetColumns(List<Column> colList, String path)
        {
            if (!File.Exists(path))
                return new List<Column>();

            XmlColumnCollection xColumns = XmlHelper.GetXmlConfiguration<XmlColumnCollection>(path);

            var columns = new List<Column>();

            foreach (XmlColumn xColumn in xColumns.Columns)
            {
                // Entries are matched against the supplied colList, and a null result is dropped.
                // Keys that no longer match therefore disappear from the loaded layout instead of
                // failing.
                Column foundColumn = ColumnSource.GetColumn(colList, xColumn.Key, xColumn.Width, xColumn.HighlightWhenEntered);

                if (foundColumn != null)
                    columns.Add(foundColumn);
            }

            return columns;
        }

        public override String CostRecoveryColumnSettingsPath
        {
            get
            {
                return Path.Combine(GeneralUtilities.ApplicationDataDirectory,
                                    "costrecovery_columns.xml");
            }
        }

        /// <summary>
        /// Writes the same format as SaveColumns, but for the given collection and path, such as
        /// CostRecoveryColumnSettingsPath.
        /// </summary>
        public override void SaveColumns(Columns columns, String path)
        {
            XmlColumnCollection xColumns = new XmlColumnCollection();
            xColumns.CreatedByVersion = System.Windows.Forms.Application.ProductVersion;
            foreach (Column column in columns)
            {
                xColumns.Columns.Add(new XmlColumn(column.Key, column.Width, column.HighlightWhenEntered));
            }

            XmlHelper.Serialize<XmlColumnCollection>(xColumns, path);
        }
        #endregion

        #endregion

        #region AutoTextProvider Members

        private string AutoTextPath
        {
            get
            {
                return Path.Combine(GeneralUtilities.ApplicationDataDirectory,
                                    "autoText.xml");
            }
        }

        public override List<AutoText> LoadAutoText()
        {
            if (!File.Exists(this.AutoTextPath))
            {
                // Returns null rather than an empty list when no auto text file exists.
                return null;
            }

            return XmlHelper.GetXmlConfiguration<List<AutoText>>(this.AutoTextPath);
        }

        public override void SaveAutoText(List<AutoText> items)
        {
            XmlHelper.Serialize<List<AutoText>>(items, AutoTextPath);
        }

        #endregion AutoText Provider Members

        #region ServerSettingsProvider Members

        public override ServerSettings GetServerSettings()
        {
            // The path comes from Application.Instance.ServerSettingsPath, not from the
            // application data directory used by the other files.
            if (!File.Exists(Application.Instance.ServerSettingsPath))
            {
                return null;
            }

            return XmlHelper.GetXmlConfiguration<ServerSettings>(Application.Instance.ServerSettingsPath);
        }

        public override void SaveServerSettings(ServerSettings serverSettings)
        {
            XmlHelper.Serialize<ServerSettings>(serverSettings, Application.Instance.ServerSettingsPath);
        }

        #endregion ServerSettingsProvider Members

        #region UserSettings Provider
        public override Timesheet.ObjectModel.UserSettings LoadUserSettings()
        {
            // Loading needs an active user because the file name depends on that user's id.
            if (Application.Instance.ActiveUser == null)
                throw new ConfigurationException("User not Authenticated at Worksheet Creation");

            // Embeds the user id in the file name, so an id of 42 reads userSettings42.xml and
            // each user keeps a separate file.
            string fullPath = string.Format("{0}\\userSettings{1}.xml", GeneralUtilities.ApplicationDataDirectory, Application.Instance.ActiveUser.Id);

            // The status is reported before the existence check, so it appears even when null is
            // returned.
            Application.Instance.ReportStatus("Loading User Settings...");


            if (!File.Exists(fullPath))
            {
                return null;
            }

            return XmlHelper.GetXmlConfiguration<Timesheet.ObjectModel.UserSettings>(fullPath);
        }

        public override void SaveUserSettings()
        {
            // With no active user, saving quietly does nothing, whereas LoadUserSettings throws in
            // the same case.
            if (Application.Instance.ActiveUser == null)
                return;

            string fullPath = string.Format("{0}\\userSettings{1}.xml", GeneralUtilities.ApplicationDataDirectory, Application.Instance.ActiveUser.Id);

            XmlHelper.Serialize<Timesheet.ObjectModel.UserSettings>(Application.Instance.UserSettings, fullPath);
        }

        #endregion UserSettings Provider

        #region WorkSheet Provider

        public override List<int> LoadWorksheets(int userId)
        {
            // A userId of zero is treated as no authenticated user.
            if (userId == 0)
                throw new ConfigurationException("User not Authenticated at Worksheet Creation");

            Application.Instance.ReportStatus("Loading Worksheet Settings...");
            
            string fullPath = string.Format("{0}\\worksheets{1}.xml", GeneralUtilities.ApplicationDataDirectory, userId);

            if (!File.Exists(fullPath))
            {
                return null;
            }

            XmlWorksheetCollection xWorksheets = XmlHelper.GetXmlConfiguration<XmlWorksheetCollection>(fullPath);

            // A file that exists but deserializes to null is reported as a configuration error,
            // whereas a missing file only returns null.
            if (xWorksheets == null)
                throw new ConfigurationException("Problem Loading Worksheet Settings");

            // Keeps only the staff ids, in file order, so entries for staff 7 and 12 give the list
            // [7, 12].
            return xWorksheets.Worksheets.Select(w => w.StaffId).ToList();
        }
        
        public override void SaveWorksheets(int staffId, List<int> worksheetStaffIds)
        {
            // A staffId of zero writes nothing, which mirrors the zero check in LoadWorksheets.
            if (staffId == 0)
                return;

            string fullPath = string.Format("{0}\\worksheets{1}.xml", GeneralUtilities.ApplicationDataDirectory, staffId);

            XmlWorksheetCollection xWorksheets = new XmlWorksheetCollection();
            // Each id becomes one Worksheet element, and duplicates are written as they are.
            foreach (var id in worksheetStaffIds)
                xWorksheets.Worksheets.Add(new XmlWorksheet(id));

            XmlHelper.Serialize<XmlWorksheetCollection>(xWorksheets, fullPath);
        }

        #endregion
    }
}
