/*
 * Declares the abstract set of calls a portable timesheet server provider must implement, nearly
 * all taking an Authentication. Most records arrive in two steps. A list call takes a sequence
 * number and returns ids with their sequence numbers in an LaGenericList. The matching call takes
 * that list back and returns the full records. Only subclasses can change the two protected flags;
 * outside code reads the lockout state through IsLockedOut.
 */
namespace Leap.Timesheet.ObjectModel.DataObjects.Server
{
    /// <summary>
    /// The portable timesheet server's data calls. The lockout and resync flags keep the last
    /// state the server reported.
    /// </summary>
    public abstract class LtsDataProvider
    {
        /// <summary>
        /// Written only by subclasses; IsLockedOut exposes it read-only, so callers cannot change
        /// the lockout state themselves.
        /// </summary>
        protected bool _isLockedOut;
        /// <summary>
        /// Has no public accessor, so only subclasses read or write it.
        /// </summary>
        protected bool _ptsResync;

        public bool IsLockedOut
        {
            get { return _isLockedOut; }
        }

        public abstract LaGenericList GetClientList(Authentication auth, int seqNumber);
        public abstract LaClientMultiple GetClients(Authentication auth, LaGenericList list);
        public abstract LaGenericList GetClientSpecialFeeList(Authentication auth, int seqNumber);
        public abstract LaClientSpecialFeeMultiple GetClientSpecialFees(Authentication auth, LaGenericList list);
        public abstract LaCostRecoveryMultiple GetCostRecoveries(Authentication auth, LaGenericList list);
        /// <summary>
        /// Besides the two sequence numbers, this takes a staff argument, and it returns
        /// LaEntryListItem lines, which also carry the invoice status sequence number.
        /// </summary>
        public abstract LaCostRecoveryList GetCostRecoveriesList(Authentication auth, int staffBilledByCu, int seqNumber, int invStatusSeqNumber);
        public abstract bool GetFirmPortability(Authentication auth);
        /// <summary>
        /// The two overloads differ in how the firm is named: by the authenticated caller, or by a
        /// bare firm code that needs no Authentication.
        /// </summary>
        public abstract bool GetFirmPortability(int firmCode);
        public abstract Authentication GetFirmUsernamePassword(int key, int firmCode);
        public abstract LaCostRecoveryMultiple GetLastMatterCostRecoveries(Authentication auth, int matterCu, int numberOfRecords);
        public abstract LaTimeEntryMultiple GetLastMatterTimeEntries(Authentication auth, int matterCu, int numberOfRecords);
        public abstract LaServerSetting GetLacServerSetting(Authentication auth);
        public abstract LaMatterCategoryMultiple GetMatterCategories(Authentication auth, LaGenericList list);
        public abstract LaGenericList GetMatterCategroyList(Authentication auth, int seqNumber);
        public abstract LaGenericList GetMatterList(Authentication auth, int seqNumber);
        /// <summary>
        /// The three-argument overload returns an LaMatterList, whose lines add a financial
        /// sequence number to the usual one; the two-argument overload returns plain generic lines.
        /// </summary>
        public abstract LaMatterList GetMatterList(Authentication auth, int seqNumber, int finSeqNumber);
        public abstract LaMatterMultiple GetMatters(Authentication auth, LaGenericList list);
        public abstract LaGenericList GetMatterTypeList(Authentication auth, int seqNumber);
        public abstract LaMatterTypeMultiple GetMatterTypes(Authentication auth, LaGenericList list);
        public abstract SequenceNumbers GetMaxSeqNumbers(Authentication auth);
        public abstract LaGenericList GetPaymentMethodList(Authentication auth, int seqNumber);
        public abstract LaPaymentMethodMultiple GetPaymentMethods(Authentication auth, LaGenericList list);
        public abstract LaGenericList GetSpecialFeeScheduleList(Authentication auth, int seqNumber);
        public abstract LaSpecialFeeScheduleMultiple GetSpecialFeeSchedules(Authentication auth, LaGenericList list);
        public abstract LaGenericList GetStaffList(Authentication auth, int seqNumber);
        public abstract LaStaffMultiple GetStaffs(Authentication auth, LaGenericList list);
        public abstract LaGenericList GetTaskList(Authentication auth, int seqNumber);
        public abstract LaTaskList GetTasks(Authentication auth, LaGenericList list);
        public abstract LaTimeEntryMultiple GetTimeEntries(Authentication auth, LaGenericList list);
        public abstract LaTimeEntry GetTimeEntryByUUID(Authentication auth, string sUUID);
        public abstract LaCostRecovery GetCostRecoveryByUUID(Authentication auth, string sUUID);
        public abstract LaTimeEntryList GetTimeEntryList(Authentication auth, int staffBilledByCu, int seqNumber, int invStatusSeqNumber);
        /// <summary>
        /// Saves run the other way: the caller sends a whole batch of records and gets back one
        /// ResponseMessage for the batch.
        /// </summary>
        public abstract ResponseMessage SaveCostRecoveries(Authentication auth, LaCostRecoveryMultiple multi);
        public abstract ResponseMessage SaveTimeEntries(Authentication auth, LaTimeEntryMultiple multi);
        public abstract bool FetchLockoutMode(Authentication oAuth);
        public abstract Firm FetchFirmDetails(Authentication oAuth);
        public abstract bool TestConnection(string address);
        public abstract bool Authenticate(Authentication auth);
        /// <summary>
        /// One overload sends a user name and password and the other only the machine name; both
        /// return an LaLogOnResponse holding a staff record and a connection id.
        /// </summary>
        public abstract LaLogOnResponse LogOn(Authentication auth, string usr, string pwd, string machineName);
        public abstract LaLogOnResponse LogOn(Authentication auth, string machineName);
    }
}
