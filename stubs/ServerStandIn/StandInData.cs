// Stand-in for the accounting server's and the portable timesheet server's SOAP endpoints: the data file and what is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.ObjectModel.DataObjects.Server;

namespace ServerStandIn
{
    /// <summary>
    /// A record as the server keeps it, with the sequence numbers of its last changes.
    /// </summary>
    public abstract class Entry
    {
        [XmlAttribute] public int Seq;
        [XmlAttribute] public int FinancialSeq;
        [XmlAttribute] public int InvoiceStatusSeq;

        [XmlIgnore]
        public abstract object Item { get; }

        [XmlIgnore]
        public int Id
        {
            get { return (int)Item.GetType().GetProperty("Id").GetValue(Item, null); }
        }
    }

    public class Entry<T> : Entry
    {
        public T Record;

        public override object Item
        {
            get { return Record; }
        }
    }

    public class StaffEntry : Entry<LaStaff>
    {
        [XmlAttribute] public string Password;
    }

    /// <summary>
    /// A machine the server has seen and the staff member last logged on from it.
    /// </summary>
    public class Terminal
    {
        [XmlAttribute] public int Id;
        [XmlAttribute] public string MachineName;
        [XmlAttribute] public int StaffId;
    }

    /// <summary>
    /// The contents of data.xml.
    /// </summary>
    [XmlRoot("StandInData")]
    public class StandInData
    {
        public string FirmCode;
        public DateTime VersionDate;
        public int MaxConcurrentUsers;
        public int MinutesPerUnit;
        public string TimesheetServerUserName;
        public string TimesheetServerPassword;
        public bool Portable;
        public Firm Firm;
        public List<Terminal> Terminals = new List<Terminal>();
        public List<StaffEntry> Staff = new List<StaffEntry>();
        public List<Entry<LaClient>> Clients = new List<Entry<LaClient>>();
        public List<Entry<LaMatter>> Matters = new List<Entry<LaMatter>>();
        public List<Entry<LaMatterType>> MatterTypes = new List<Entry<LaMatterType>>();
        public List<Entry<LaMatterCategory>> MatterCategories = new List<Entry<LaMatterCategory>>();
        public List<Entry<LaTask>> Tasks = new List<Entry<LaTask>>();
        public List<Entry<LaProfile>> Profiles = new List<Entry<LaProfile>>();
        public List<Entry<LaPaymentMethod>> PaymentMethods = new List<Entry<LaPaymentMethod>>();
        public List<Entry<LaOfficeLedger>> OfficeLedgers = new List<Entry<LaOfficeLedger>>();
        public List<Entry<LaTrustAccount>> TrustAccounts = new List<Entry<LaTrustAccount>>();
        public List<Entry<LaTrustLedger>> TrustLedgers = new List<Entry<LaTrustLedger>>();
        public List<Entry<LaSpecialFeeSchedule>> SpecialFeeSchedules = new List<Entry<LaSpecialFeeSchedule>>();
        public List<Entry<LaClientSpecialFee>> ClientSpecialFees = new List<Entry<LaClientSpecialFee>>();
        public List<Entry<LaTimeEntry>> TimeEntries = new List<Entry<LaTimeEntry>>();
        public List<Entry<LaCostRecovery>> CostRecoveries = new List<Entry<LaCostRecovery>>();
    }

    /// <summary>
    /// One kind of record that the generic calls name by a type string.
    /// </summary>
    public class Kind
    {
        public Func<IEnumerable<Entry>> Entries;
        public Func<IEnumerable<object>, object> Multiple;

        public static Kind Of<T>(List<Entry<T>> list, Func<T[], object> multiple)
        {
            return new Kind { Entries = () => list, Multiple = items => multiple(items.Cast<T>().ToArray()) };
        }
    }

    /// <summary>
    /// The data both endpoints answer from, with the connections and saves made since the start.
    /// Every public member is called under a lock on this object.
    /// </summary>
    public class Store
    {
        public readonly StandInData Data;
        public readonly Dictionary<string, Kind> Kinds;
        public readonly Dictionary<int, int> Connections = new Dictionary<int, int>();
        private readonly Dictionary<int, string> _connectionMachines = new Dictionary<int, string>();
        public string LaAddress;
        private int _sequence;
        private int _nextConnectionId = 1001;

        public Store(StandInData data)
        {
            Data = data;
            Kinds = new Dictionary<string, Kind>
            {
                { "Client_SpecialFees", Kind.Of(data.ClientSpecialFees, r => new LaClientSpecialFeeMultiple { ClientSpecialFees = r }) },
                { "SpecialFeeSchedule", Kind.Of(data.SpecialFeeSchedules, r => new LaSpecialFeeScheduleMultiple { SpecialFeeSchedules = r }) },
                { "MatterType", Kind.Of(data.MatterTypes, r => new LaMatterTypeMultiple { MatterTypes = r }) },
                { "MatterCategory", Kind.Of(data.MatterCategories, r => new LaMatterCategoryMultiple { MatterCategories = r }) },
                { "TaskCode_Profile", Kind.Of(data.Profiles, r => r) },
                { "OfficeLedger", Kind.Of(data.OfficeLedgers, r => new LaOfficeLedgerMultiple { OfficeLedgers = r }) },
                { "TrustAccount", Kind.Of(data.TrustAccounts, r => new LaTrustAccountMultiple { TrustAccounts = r }) },
                { "TrustLedger", Kind.Of(data.TrustLedgers, r => new LaTrustLedgerMultiple { TrustLedgers = r }) },
                { "PaymentMethod", Kind.Of(data.PaymentMethods, r => new LaPaymentMethodMultiple { PaymentMethods = r }) },
                { "CostRecovery", Kind.Of(data.CostRecoveries, r => new LaCostRecoveryMultiple { CostRecoveries = r }) },
            };
            _sequence = AllEntries().Select(e => Math.Max(e.Seq, Math.Max(e.FinancialSeq, e.InvoiceStatusSeq))).DefaultIfEmpty(0).Max();
        }

        public static StandInData Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (StandInData)new XmlSerializer(typeof(StandInData)).Deserialize(stream);
            }
        }

        private IEnumerable<Entry> AllEntries()
        {
            return Kinds.Values.SelectMany(k => k.Entries())
                .Concat(Data.Staff).Concat(Data.Clients).Concat(Data.Matters).Concat(Data.Tasks).Concat(Data.TimeEntries);
        }

        public int NextSequence()
        {
            return ++_sequence;
        }

        /// <summary>
        /// The connections that a logon of the staff member on that machine would leave open.
        /// </summary>
        public int OtherConnections(int staffId, string machineName)
        {
            return Connections.Count(c => c.Value != staffId || _connectionMachines[c.Key] != machineName);
        }

        /// <summary>
        /// A new connection for the staff member on that machine; it replaces the one they had
        /// there before.
        /// </summary>
        public int OpenConnection(int staffId, string machineName)
        {
            foreach (int old in Connections.Keys.Where(c => Connections[c] == staffId && _connectionMachines[c] == machineName).ToList())
            {
                Connections.Remove(old);
            }
            int id = _nextConnectionId++;
            Connections[id] = staffId;
            _connectionMachines[id] = machineName;
            return id;
        }

        public StaffEntry FindStaff(string userName, string password)
        {
            return Data.Staff.FirstOrDefault(s => string.Equals(s.Record.UserName, userName, StringComparison.OrdinalIgnoreCase) && s.Password == password);
        }

        /// <summary>
        /// The terminal kept for a machine, added on first sight.
        /// </summary>
        public Terminal TerminalOf(string machineName)
        {
            Terminal terminal = Data.Terminals.FirstOrDefault(t => string.Equals(t.MachineName, machineName, StringComparison.OrdinalIgnoreCase));
            if (terminal == null)
            {
                terminal = new Terminal { Id = Data.Terminals.Select(t => t.Id).DefaultIfEmpty(0).Max() + 1, MachineName = machineName };
                Data.Terminals.Add(terminal);
            }
            return terminal;
        }

        public static int[] ParseIds(string csv)
        {
            return (csv ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim())).ToArray();
        }

        public static LaListItem[] ListAfter(IEnumerable<Entry> entries, int sequenceNumber)
        {
            return entries.Where(e => e.Seq > sequenceNumber).Select(e => new LaListItem { Id = e.Id, SequenceNumber = e.Seq }).ToArray();
        }

        /// <summary>
        /// The records with the given ids, in the order asked for; unknown ids are left out.
        /// </summary>
        public static T[] ById<T>(IEnumerable<Entry<T>> entries, IEnumerable<int> ids)
        {
            return ids.Select(id => entries.FirstOrDefault(e => e.Id == id)).Where(e => e != null).Select(e => e.Record).ToArray();
        }

        public static LaEntryListItem EntryItem(Entry e)
        {
            return new LaEntryListItem { Id = e.Id, SequenceNumber = e.Seq, InvoiceStatusSequenceNumber = e.InvoiceStatusSeq };
        }

        /// <summary>
        /// Time entries or cost recoveries changed after either sequence number, of one staff
        /// member when staffId is positive, and dated within the last limitDays when positive.
        /// </summary>
        public static IEnumerable<Entry<T>> EntriesAfter<T>(List<Entry<T>> entries, int staffId, int sequenceNumber, int invoiceSequenceNumber, int limitDays)
            where T : LaEntry
        {
            return entries.Where(e => (staffId <= 0 || e.Record.StaffId == staffId)
                                      && (e.Seq > sequenceNumber || e.InvoiceStatusSeq > invoiceSequenceNumber)
                                      && (limitDays <= 0 || e.Record.Date >= DateTime.Today.AddDays(-limitDays)));
        }

        /// <summary>
        /// The newest entries of a matter: latest date first, then latest change.
        /// </summary>
        public static IEnumerable<Entry<T>> LastOfMatter<T>(List<Entry<T>> entries, int matterId, int count) where T : LaEntry
        {
            return entries.Where(e => e.Record.MatterId == matterId).OrderByDescending(e => e.Record.Date).ThenByDescending(e => e.Seq).Take(count);
        }

        public bool MatterExists(int matterId)
        {
            return Data.Matters.Any(m => m.Id == matterId);
        }

        /// <summary>
        /// Stores a time entry or cost recovery under a new sequence number: the one with the same
        /// UUID, or else the same positive id, is replaced; any other gets the next free id.
        /// </summary>
        public Entry<T> Keep<T>(List<Entry<T>> entries, T record) where T : LaEntry
        {
            string uuid = record.Uuid;
            int id = record.Id;
            Entry<T> entry = entries.FirstOrDefault(e => !string.IsNullOrEmpty(uuid) && e.Record.Uuid == uuid)
                             ?? entries.FirstOrDefault(e => id > 0 && e.Id == id);
            if (entry == null)
            {
                entry = new Entry<T>();
                record.Id = entries.Select(e => e.Id).DefaultIfEmpty(0).Max() + 1;
                entries.Add(entry);
            }
            else
            {
                record.Id = entry.Id;
            }
            entry.Record = record;
            entry.Seq = NextSequence();
            return entry;
        }

        public LaSequenceNumbers HighestSequences(int staffId)
        {
            return new LaSequenceNumbers
            {
                Client = MaxSeq(Data.Clients),
                Matter = MaxSeq(Data.Matters),
                Staff = MaxSeq(Data.Staff),
                TimeEntry = MaxSeq(Data.TimeEntries.Where(e => staffId <= 0 || e.Record.StaffId == staffId)),
                CostRecovery = MaxSeq(Data.CostRecoveries.Where(e => staffId <= 0 || e.Record.StaffId == staffId)),
            };
        }

        private static int MaxSeq(IEnumerable<Entry> entries)
        {
            return entries.Select(e => e.Seq).DefaultIfEmpty(0).Max();
        }

        public static byte[] Bytes(object obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                }
                return stream.ToArray();
            }
        }

        public static T Read<T>(byte[] data)
        {
            return XmlHelper.Deserialize<T>(data);
        }
    }
}
