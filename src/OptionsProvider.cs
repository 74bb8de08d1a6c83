/*
 * Opens the option dialogs for columns, user preferences, server settings and auto-text.
 * EditColumns chooses between the cost recovery columns and the standard columns by the selected
 * view's name, shows the visible and hidden columns for editing, then on OK rebuilds the chosen
 * collection in the dialog's visible order and saves it. The other methods just show their dialog
 * modally and dispose it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.Common;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers
{
    public class OptionsProvider : Leap.Timesheet.ObjectModel.OptionsProvider
    {
        public override void EditColumns()
        {
            EditColumnsDialog dialog;
            List<Column> columns;
            // With no view selected the name is empty, so the standard columns are edited.
            string viewName = Application.Instance.Views.ViewSelected != null ? Application.Instance.Views.ViewSelected.Name : string.Empty;
            if (viewName.Equals("Cost Recoveries"))
            {
                dialog = new EditColumnsDialog(Timesheet.ObjectModel.Application.Instance.CostRecoveryColumns.VisibleColumns, Timesheet.ObjectModel.Application.Instance.CostRecoveryColumns.HiddenColumns);
                // Captured before the collection is cleared below, so existing Column objects can
                // still be found by key when the visible list is rebuilt.
                columns = Timesheet.ObjectModel.Application.Instance.CostRecoveryColumns.ToList();
            }
            else
            {
                dialog = new EditColumnsDialog(Timesheet.ObjectModel.Application.Instance.Columns.VisibleColumns, Timesheet.ObjectModel.Application.Instance.Columns.HiddenColumns);
                columns = Timesheet.ObjectModel.Application.Instance.Columns.ToList();
            }

            // Cancelling leaves both column collections unchanged.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                dialog.Dispose();
                return;
            }

            if (viewName.Equals("Cost Recoveries"))
            {
                // The collection is emptied and refilled so its order follows the dialog's visible
                // order.
                Timesheet.ObjectModel.Application.Instance.CostRecoveryColumns.Clear();
            }
            else
            {
                Timesheet.ObjectModel.Application.Instance.Columns.Clear();
            }

            foreach (string key in dialog.VisibleColumns)
            {
                // Returns the first column whose Key matches, or null, which sends the key to
                // ColumnSource instead.
                Column column = columns.Find(delegate(Column col) { return col.Key == key; });
                if (column != null)
                {
                    if (viewName.Equals("Cost Recoveries"))
                    {
                        Timesheet.ObjectModel.Application.Instance.CostRecoveryColumns.Add(column);
                    }
                    else
                    {
                        Timesheet.ObjectModel.Application.Instance.Columns.Add(column);
                    }
                }
                else
                {
                    if (viewName.Equals("Cost Recoveries"))
                    {
                        // Keys with no existing Column are built by ColumnSource.GetColumn; in
                        // this branch the lookup set comes from GetAllCostRecoveryColumns, and 80
                        // is passed as the third argument.
                        Timesheet.ObjectModel.Application.Instance.CostRecoveryColumns.Add(ColumnSource.GetColumn(ColumnSource.GetAllCostRecoveryColumns(Timesheet.ObjectModel.Application.Instance.CostRecoveryColumns), key, 80));
                    }
                    else
                    {
                        Timesheet.ObjectModel.Application.Instance.Columns.Add(ColumnSource.GetColumn(Timesheet.ObjectModel.Application.Instance.Columns, key, 80));
                    }
                }
            }
            dialog.Dispose();

            // Save failures are logged and not rethrown, so the edited columns stay in memory even
            // when saving fails.
            try
            {
                if (viewName.Equals("Cost Recoveries"))
                {
                    // The loaded flag is set before saving, once the user has edited the columns.
                    if (!Application.Instance.CostRecoveryColumns.IsCostRecoveryColumnsLoaded)
                    {
                        Application.Instance.CostRecoveryColumns.IsCostRecoveryColumnsLoaded = true;
                    }
                    // Cost recovery columns go to their own settings path; the standard branch
                    // uses the parameterless SaveColumns.
                    Timesheet.ObjectModel.Application.Instance.ConfigurationProvider.SaveColumns(Timesheet.ObjectModel.Application.Instance.CostRecoveryColumns, Timesheet.ObjectModel.Application.Instance.ConfigurationProvider.CostRecoveryColumnSettingsPath);
                }
                else
                {
                    if (!Application.Instance.Columns.IsColumnsLoaded)
                    {
                        Application.Instance.Columns.IsColumnsLoaded = true;
                    }
                    Timesheet.ObjectModel.Application.Instance.ConfigurationProvider.SaveColumns();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError("Unable to save columns configuration", ex);
            }
        }

        public override void EditUserPreferences()
        {
            // The dialog result is ignored; using disposes the dialog after it closes.
            using (UserPreferencesDialog dialog = new UserPreferencesDialog(Timesheet.ObjectModel.Application.Instance.UserSettingsService))
                dialog.ShowDialog();
        }

        public override void EditServerSettings()
        {
            using (ServerPreferencesDialog dialog = new ServerPreferencesDialog())
                dialog.ShowDialog();
        }

        public override void EditAutoText()
        {
            using (AutoTextDialog dialog = new AutoTextDialog(Timesheet.ObjectModel.Application.Instance.AutoTextCollection))
                dialog.ShowDialog();
        }
    }
}
