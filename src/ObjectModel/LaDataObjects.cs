using System.Xml.Serialization;

namespace Leap.Timesheet.ObjectModel
{
    public class LaTimeEntry
    {
        public int Id { get; set; }
        public int MatterId { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
    }

    public class LaCostRecovery
    {
        public int Id { get; set; }
        public int MatterId { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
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
    }

    public class LaInfo
    {
        public string FirmCode { get; set; }
        public System.DateTime VersionDate { get; set; }
    }

    public class LaLogOnResponse
    {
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

    public class LaClientList
    {
    }

    public class LaClientMultiple
    {
    }

    public class LaClientSpecialFeeMultiple
    {
    }

    public class LaCostRecoveryList
    {
    }

    public class LaGenericList
    {
    }

    public class LaMatter
    {
    }

    public class LaMatterCategory
    {
    }

    public class LaMatterCategoryMultiple
    {
    }

    public class LaMatterCostRecoveryList
    {
    }

    public class LaMatterList
    {
    }

    public class LaMatterMultiple
    {
    }

    public class LaMatterTimeEntryList
    {
    }

    public class LaMatterType
    {
    }

    public class LaMatterTypeMultiple
    {
    }

    public class LaNewServerSetting
    {
    }

    public class LaOfficeLedgerMultiple
    {
    }

    public class LaPaymentMethodMultiple
    {
    }

    public class LaPreferences
    {
    }

    public class LaProfile
    {
    }

    public class LaSequenceNumbers
    {
    }

    public class LaServerSetting
    {
    }

    public class LaSpecialFeeScheduleMultiple
    {
    }

    public class LaStaffList
    {
    }

    public class LaStaffMultiple
    {
    }

    public class LaTaskList
    {
    }

    public class LaTerminal
    {
    }

    public class LaTimeEntryList
    {
    }

    public class LaTrustAccountMultiple
    {
    }

    public class LaTrustLedgerMultiple
    {
    }
}
