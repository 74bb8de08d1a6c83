/*
 * Provides the base for accounting server providers: an abstract call surface plus events that
 * report each save's outcome. Address and FirmCode are read live from the application's current
 * server settings, so a subclass always reaches whatever server those settings name. The protected
 * On methods are the only way to raise the events, so a subclass calls them after each save
 * attempt. Listeners then get the record and, on failure, the server's error and status. Record
 * lists follow a two-step pattern: a call taking a sequence number returns ids, and a call taking
 * an id array returns the records.
 */
using System;
using Leap.Timesheet.ObjectModel.DataObjects.Server;

namespace Leap.Timesheet.ObjectModel
{
    /// <summary>
    /// Carries a record whose save the accounting server answered, with the server's error and
    /// status when it was rejected.
    /// </summary>
    public class LaSaveEventArgs : EventArgs
    {
        /// <summary>
        /// On success the raisers pass null for both descriptions and 0 for the status number, so 0
        /// with null text marks a successful save.
        /// </summary>
        public LaSaveEventArgs(object record, string errorDescription, int statusNumber, string statusDescription)
        {
            Record = record;
            ErrorDescription = errorDescription;
            StatusNumber = statusNumber;
            StatusDescription = statusDescription;
        }

        /// <summary>
        /// Typed as object because one args class serves both entry kinds; listeners cast it to
        /// LaTimeEntry or LaCostRecovery, according to which event fired.
        /// </summary>
        public object Record { get; private set; }
        public string ErrorDescription { get; private set; }
        public int StatusNumber { get; private set; }
        public string StatusDescription { get; private set; }
    }

    /// <summary>
    /// The accounting server's data calls. The address and firm code are those of the current
    /// server settings.
    /// </summary>
    public abstract class LaDataProvider
    {
        /// <summary>
        /// The client version sent with every call.
        /// </summary>
        protected string version = System.Windows.Forms.Application.ProductVersion;

        public event EventHandler<LaSaveEventArgs> TimeEntrySaved;
        public event EventHandler<LaSaveEventArgs> TimeEntrySaveFailed;
        public event EventHandler<LaSaveEventArgs> CostRecoverySaved;
        public event EventHandler<LaSaveEventArgs> CostRecoverySaveFailed;

        public string Address
        {
            // Reads the settings on every access and caches nothing, so a settings change applies
            // to the next call; Application.Instance and its ServerSettings must already exist.
            get { return Application.Instance.ServerSettings.Address; }
        }

        public string FirmCode
        {
            get { return Application.Instance.ServerSettings.FirmCode; }
        }

        public abstract string ErrorMessage { get; }

        protected void OnTimeEntrySaved(LaTimeEntry timeEntry)
        {
            // The null check keeps a save with no subscribers from throwing a
            // NullReferenceException.
            if (TimeEntrySaved != null) TimeEntrySaved(this, new LaSaveEventArgs(timeEntry, null, 0, null));
        }

        protected void OnTimeEntrySaveFailed(LaTimeEntry timeEntry, string errorDescription, int statusNumber, string statusDescription)
        {
            // The failure raisers forward the server's error and status unchanged.
            if (TimeEntrySaveFailed != null) TimeEntrySaveFailed(this, new LaSaveEventArgs(timeEntry, errorDescription, statusNumber, statusDescription));
        }

        protected void OnCostRecoverySaved(LaCostRecovery costRecovery)
        {
            if (CostRecoverySaved != null) CostRecoverySaved(this, new LaSaveEventArgs(costRecovery, null, 0, null));
        }

        protected void OnCostRecoverySaveFailed(LaCostRecovery costRecovery, string errorDescription, int statusNumber, string statusDescription)
        {
            if (CostRecoverySaveFailed != null) CostRecoverySaveFailed(this, new LaSaveEventArgs(costRecovery, errorDescription, statusNumber, statusDescription));
        }

        /// <summary>
        /// These few calls take an address argument instead of using Address, so they can reach a
        /// server other than the one the settings name.
        /// </summary>
        public abstract void CreateNewService(string address);
        public abstract LaNewServerSetting FetchNewServerSetting(LaTerminal terminal, string address);
        public abstract LaClientList FetchClientList(int sequenceNumber);
        public abstract LaClientMultiple FetchClientMultiple(int[] IdList);
        public abstract LaGenericList FetchClientSpecialFees(int sequenceNumber);
        public abstract LaClientSpecialFeeMultiple FetchClientSpecialFeesMultiple(int[] idList);
        public abstract LaGenericList FetchSpecialFees(int sequenceNumber);
        public abstract LaSpecialFeeScheduleMultiple FetchSpecialFeesMultiple(int[] idList);
        public abstract LaLogOnResponse LogOn( string username, string password, string machineName );
        public abstract bool LogOff(int externalStaffId);
        public abstract LaPreferences FetchPreferences();
        public abstract LaSequenceNumbers FetchSequenceNumbers(int staffId, int staffEnteredById);
        /// <summary>
        /// This overload names the connection explicitly; the other leaves the connection to the
        /// implementation.
        /// </summary>
        public abstract LaSequenceNumbers FetchSequenceNumbers(int staffId, int staffEnteredById, int iConnectionId);
        public abstract LaMatterList FetchMatterList( int sequenceNumber, int financialSequenceNumber );
        public abstract LaMatterMultiple FetchMatterMultiple( int[] idList );
        public abstract LaMatter FetchMatter(int id);
        public abstract LaGenericList FetchMatterTypes(int sequenceNumber);
        public abstract LaMatterType FetchMatterType(int id);
        public abstract LaMatterTypeMultiple FetchMatterTypeMultiple(int[] idList);
        public abstract LaGenericList FetchMatterCategories(int sequenceNumber);
        public abstract LaMatterCategoryMultiple FetchMatterCategoryMultiple(int[] idList);
        public abstract LaMatterCategory FetchMatterCategory(int id);
        public abstract LaStaffList FetchStaffList(int sequenceNumber);
        public abstract LaStaffMultiple FetchStaffMultiple(int[] idList);
        public abstract LaTaskList FetchTasks();
        public abstract LaGenericList FetchProfiles(int sequenceNumber);
        public abstract LaProfile FetchProfile(int id);
        public abstract LaTimeEntryMultiple FetchTimeEntryMultiple(int[] idList);
        public abstract LaMatterTimeEntryList FetchMatterTimeEntryList( int matterId, int numberOfRecords );
        public abstract LaMatterCostRecoveryList FetchMatterCostRecoveryList(int matterId, int numberOfRecords);
        public abstract LaGenericList FetchOfficeLedgerList(int sequenceNumber);
        public abstract LaOfficeLedgerMultiple FetchOfficeLedgerMultiple(int[] idList);
        public abstract LaGenericList FetchTrustAccountList(int sequenceNumber);
        public abstract LaTrustAccountMultiple FetchTrustAccountMultiple(int[] idList);
        public abstract LaGenericList FetchTrustLedgerList(int sequenceNumber);
        public abstract LaTrustLedgerMultiple FetchTrustLedgerMultiple(int[] idList);
        /// <summary>
        /// Entry lists take two sequence numbers, one for record changes and one for invoice status
        /// changes, plus a limitDays value.
        /// </summary>
        public abstract LaTimeEntryList FetchTimeEntryList(int staffId, int sequenceNumber, int invoiceSequenceNumber, int limitDays);
        /// <summary>
        /// Saves one record per call and returns a FirmCodeUniquePair, whereas LtsDataProvider
        /// saves whole batches and returns a ResponseMessage.
        /// </summary>
        public abstract FirmCodeUniquePair SaveTimeEntry(LaTimeEntry timeEntry);
        /// <summary>
        /// The ForBackup forms add an explicit connection id ahead of the record.
        /// </summary>
        public abstract FirmCodeUniquePair SaveTimeEntryForBackup(int iConnectionId, LaTimeEntry timeEntry);
        public abstract bool TestConnection(string address);
        public abstract LaInfo FetchInfo(string address);
        public abstract LaCostRecoveryList FetchCostRecoveryList(int staffId, int sequenceNumber, int invoiceSequenceNumber, int limitDays);
        public abstract LaCostRecoveryMultiple FetchCostRecoveryMultiple(int[] idList);
        public abstract FirmCodeUniquePair SaveCostRecovery(LaCostRecovery costRecovery);
        public abstract FirmCodeUniquePair SaveCostRecoveryForBackup(int iConnectionId, LaCostRecovery costRecovery);
        public abstract LaGenericList FetchPaymentMethodList(int sequenceNumber);
        public abstract LaPaymentMethodMultiple FetchPaymentMethodMultiple(int[] idList);
        public abstract int SaveAutoTimeMapping(LaAutoTimeMapping mapping);
        public abstract LaAutoTimeMappingMultiple FetchAutoTimeMappingMultiple(int[] idArray);
        public abstract LaAutoTimeMappingList FetchAutoTimeMappingList(int sequenceNumber);
        /// <summary>
        /// Takes no Authentication, unlike FetchLockoutMode on LtsDataProvider.
        /// </summary>
        public abstract bool FetchLockoutMode();
    }
}
