/*
 * Defines the plain transfer objects exchanged with the accounting server and written as XML.
 * Syncing uses two kinds of object. List types hold lines with only an id and the sequence numbers
 * of the record's last changes. Multiple types wrap the full records fetched for a set of ids.
 * Records refer to each other by numeric id, such as MatterId, ClientId or TrustAccountId, and
 * never by object reference. Every array property stays null until assigned, so a reader must
 * treat null like an empty list.
 */
using System;
using System.Xml.Serialization;

namespace Leap.Timesheet.ObjectModel
{
    /// <summary>
    /// One line of a list download: a record's id and the sequence number of its last change.
    /// </summary>
    [XmlInclude(typeof(LaMatterListItem))]
    [XmlInclude(typeof(LaEntryListItem))]
    public class LaListItem
    {
        /// <summary>
        /// The XmlInclude attributes above let XmlSerializer write and read an LaListItem array
        /// holding either subclass, tagging each line with its actual type. Without them,
        /// serializing a subclass through this base type fails.
        /// </summary>
        public int Id { get; set; }
        public int SequenceNumber { get; set; }
    }

    /// <summary>
    /// A matter's line also carries the sequence number of its last financial change.
    /// </summary>
    public class LaMatterListItem : LaListItem
    {
        public int FinancialSequenceNumber { get; set; }
    }

    /// <summary>
    /// A time entry's or cost recovery's line also carries the sequence number of its last
    /// invoice status change.
    /// </summary>
    public class LaEntryListItem : LaListItem
    {
        public int InvoiceStatusSequenceNumber { get; set; }
    }

    public class LaGenericList
    {
        /// <summary>
        /// Typed as the base item, so one LaGenericList can carry plain, matter or entry lines; a
        /// caller must cast to reach a subclass's extra sequence number.
        /// </summary>
        public LaListItem[] Items { get; set; }
    }

    public class LaClientList
    {
        public LaListItem[] Items { get; set; }
    }

    public class LaStaffList
    {
        public LaListItem[] Items { get; set; }
    }

    public class LaMatterList
    {
        /// <summary>
        /// Typed as the matter line, so each item has FinancialSequenceNumber without a cast.
        /// </summary>
        public LaMatterListItem[] Items { get; set; }
    }

    public class LaTimeEntryList
    {
        /// <summary>
        /// Time entry and cost recovery lists both use the entry line, which adds the invoice
        /// status sequence number.
        /// </summary>
        public LaEntryListItem[] Items { get; set; }
    }

    public class LaCostRecoveryList
    {
        public LaEntryListItem[] Items { get; set; }
    }

    /// <summary>
    /// The latest time entries of one matter, newest first.
    /// </summary>
    public class LaMatterTimeEntryList
    {
        public LaEntryListItem[] Items { get; set; }
    }

    /// <summary>
    /// The latest cost recoveries of one matter, newest first.
    /// </summary>
    public class LaMatterCostRecoveryList
    {
        public LaEntryListItem[] Items { get; set; }
    }

    /// <summary>
    /// What time entries and cost recoveries carry alike.
    /// </summary>
    public abstract class LaEntry
    {
        public int Id { get; set; }
        public string Uuid { get; set; }
        public int MatterId { get; set; }
        public int StaffId { get; set; }
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
    }

    public class LaTimeEntry : LaEntry
    {
        public int TaskId { get; set; }
        /// <summary>
        /// A count of units, not minutes or hours; the record carries no unit length of its own.
        /// </summary>
        public int Units { get; set; }
    }

    public class LaCostRecovery : LaEntry
    {
        public int PaymentMethodId { get; set; }
        /// <summary>
        /// A single amount, where the desktop CostRecovery keeps a quantity and a per-item price.
        /// </summary>
        public decimal Amount { get; set; }
    }

    public class LaTimeEntryMultiple
    {
        public LaTimeEntry[] TimeEntries { get; set; }
    }

    public class LaCostRecoveryMultiple
    {
        public LaCostRecovery[] CostRecoveries { get; set; }
    }

    public class LaStaff
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
    }

    public class LaStaffMultiple
    {
        public LaStaff[] Staff { get; set; }
    }

    public class LaClient
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }

    public class LaClientMultiple
    {
        public LaClient[] Clients { get; set; }
    }

    public class LaMatter
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int MatterTypeId { get; set; }
        public int MatterCategoryId { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
    }

    public class LaMatterMultiple
    {
        public LaMatter[] Matters { get; set; }
    }

    public class LaMatterType
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }

    public class LaMatterTypeMultiple
    {
        public LaMatterType[] MatterTypes { get; set; }
    }

    public class LaMatterCategory
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }

    public class LaMatterCategoryMultiple
    {
        public LaMatterCategory[] MatterCategories { get; set; }
    }

    public class LaTask
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class LaTaskList
    {
        public LaTask[] Tasks { get; set; }
    }

    public class LaProfile
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }

    public class LaPaymentMethod
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }

    public class LaPaymentMethodMultiple
    {
        public LaPaymentMethod[] PaymentMethods { get; set; }
    }

    public class LaOfficeLedger
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class LaOfficeLedgerMultiple
    {
        public LaOfficeLedger[] OfficeLedgers { get; set; }
    }

    public class LaTrustAccount
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class LaTrustAccountMultiple
    {
        public LaTrustAccount[] TrustAccounts { get; set; }
    }

    public class LaTrustLedger
    {
        public int Id { get; set; }
        public int TrustAccountId { get; set; }
        public string Name { get; set; }
    }

    public class LaTrustLedgerMultiple
    {
        public LaTrustLedger[] TrustLedgers { get; set; }
    }

    public class LaSpecialFeeSchedule
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }

    public class LaSpecialFeeScheduleMultiple
    {
        public LaSpecialFeeSchedule[] SpecialFeeSchedules { get; set; }
    }

    /// <summary>
    /// Ties a client to the special fee schedule it is billed at.
    /// </summary>
    public class LaClientSpecialFee
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int SpecialFeeScheduleId { get; set; }
    }

    public class LaClientSpecialFeeMultiple
    {
        public LaClientSpecialFee[] ClientSpecialFees { get; set; }
    }

    public class LaPreferences
    {
        public int MinutesPerUnit { get; set; }
    }

    /// <summary>
    /// The highest sequence numbers the server holds, per kind of record.
    /// </summary>
    public class LaSequenceNumbers
    {
        public int Client { get; set; }
        public int Matter { get; set; }
        public int Staff { get; set; }
        public int TimeEntry { get; set; }
        public int CostRecovery { get; set; }
    }

    /// <summary>
    /// The machine asking for its terminal settings.
    /// </summary>
    public class LaTerminal
    {
        /// <summary>
        /// Only the machine name identifies the terminal in this request.
        /// </summary>
        public string MachineName { get; set; }
    }

    /// <summary>
    /// The terminal the server keeps for a machine.
    /// </summary>
    public class LaNewServerSetting
    {
        public int TerminalId { get; set; }
        public string MachineName { get; set; }
    }

    /// <summary>
    /// The accounting server as the portable timesheet server knows it.
    /// </summary>
    public class LaServerSetting
    {
        public string Address { get; set; }
        /// <summary>
        /// A string here, while LtsDataProvider looks firms up by an int firm code.
        /// </summary>
        public string FirmCode { get; set; }
        public DateTime VersionDate { get; set; }
    }

    public class LaInfo
    {
        public string FirmCode { get; set; }
        /// <summary>
        /// A DateTime, unlike the version string LaDataProvider sends from the client.
        /// </summary>
        public DateTime VersionDate { get; set; }
    }

    public class LaLogOnResponse
    {
        /// <summary>
        /// Leaves Staff null and ConnectionId zero; the other constructor sets both.
        /// </summary>
        public LaLogOnResponse()
        {
        }

        public LaLogOnResponse(LaStaff staff, int connectionId)
        {
            Staff = staff;
            ConnectionId = connectionId;
        }

        public LaStaff Staff { get; set; }
        public int ConnectionId { get; set; }
    }

    public class FirmCodeUniquePair
    {
        /// <summary>
        /// The type every save call of LaDataProvider returns, for time entries and cost recoveries
        /// and for their backup forms alike.
        /// </summary>
        public int CodeUnique { get; set; }
        public int LacSeqNumber { get; set; }
        public int InvStatusSeqNumber { get; set; }
    }

    public class LaAutoTimeMapping
    {
    }

    public class LaAutoTimeMappingList
    {
    }

    public class LaAutoTimeMappingMultiple
    {
    }
}
