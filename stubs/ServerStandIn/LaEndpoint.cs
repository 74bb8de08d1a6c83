// Stand-in for the accounting server's SOAP endpoint: each web method computed from the data file.
using System;
using System.Collections.Generic;
using System.Linq;
using Leap.Timesheet.ObjectModel;

namespace ServerStandIn
{
    /// <summary>
    /// The accounting server's timesheet web methods. Each answers through its error, status
    /// number and status description parameters: "Success" and 0 when the call went through.
    /// </summary>
    public class LaEndpoint
    {
        private readonly Store _store;

        public LaEndpoint(Store store)
        {
            _store = store;
        }

        private StandInData Data
        {
            get { return _store.Data; }
        }

        private static void Succeed(out string errorDescription, out int statusNumber, out string statusDescription)
        {
            errorDescription = "Success";
            statusNumber = 0;
            statusDescription = "OK";
        }

        private static bool Fail(string error, int number, out string errorDescription, out int statusNumber, out string statusDescription)
        {
            errorDescription = error;
            statusNumber = number;
            statusDescription = "Failed";
            return false;
        }

        /// <summary>
        /// Checks the firm code and the connection id of a data call.
        /// </summary>
        private bool Admit(string firmCode, int connectionId, out string errorDescription, out int statusNumber, out string statusDescription)
        {
            if (firmCode != Data.FirmCode)
            {
                return Fail("ERROR: Invalid Firm Code.", 2, out errorDescription, out statusNumber, out statusDescription);
            }
            if (!_store.Connections.ContainsKey(connectionId))
            {
                return Fail("ERROR: Invalid Connection ID.", 3, out errorDescription, out statusNumber, out statusDescription);
            }
            Succeed(out errorDescription, out statusNumber, out statusDescription);
            return true;
        }

        private void Answer(string firmCode, int connectionId, Func<object> answer, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            lock (_store)
            {
                data = Admit(firmCode, connectionId, out errorDescription, out statusNumber, out statusDescription) ? Store.Bytes(answer()) : null;
            }
        }

        private Kind KindOf(string type)
        {
            Kind kind;
            if (!_store.Kinds.TryGetValue(type, out kind))
            {
                throw new ArgumentException("Unknown record type " + type);
            }
            return kind;
        }

        public void WS_LAC_SOAP_Test(out DateTime serverDateTime, out int userCount)
        {
            lock (_store)
            {
                serverDateTime = DateTime.Now;
                userCount = _store.Connections.Count;
            }
        }

        public int WS_LAC_TestLockout()
        {
            lock (_store)
            {
                return Data.Firm != null && Data.Firm.IsLockOut ? 1 : 0;
            }
        }

        public void WS_TS_GetInfoXML(string key, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Succeed(out errorDescription, out statusNumber, out statusDescription);
            data = Store.Bytes(new LaInfo { FirmCode = Data.FirmCode, VersionDate = Data.VersionDate });
        }

        public void WS_TS_GetTerminal(string version, string key, string firmCode, byte[] terminal, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            lock (_store)
            {
                if (firmCode != Data.FirmCode)
                {
                    Fail("ERROR: Invalid Firm Code.", 2, out errorDescription, out statusNumber, out statusDescription);
                    return;
                }
                Terminal kept = _store.TerminalOf(Store.Read<LaTerminal>(terminal).MachineName);
                Succeed(out errorDescription, out statusNumber, out statusDescription);
                data = Store.Bytes(new LaNewServerSetting { TerminalId = kept.Id, MachineName = kept.MachineName });
            }
        }

        public void WS_TS_Staff_Login(string version, string key, string firmCode, string userName, string password, string machineName, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data, ref int connectionId)
        {
            lock (_store)
            {
                StaffEntry staff = _store.FindStaff(userName, password);
                if (firmCode != Data.FirmCode)
                {
                    Fail("ERROR: Invalid Firm Code.", 2, out errorDescription, out statusNumber, out statusDescription);
                }
                else if (staff == null)
                {
                    Fail("ERROR: Invalid User Name or Password.", 4, out errorDescription, out statusNumber, out statusDescription);
                }
                else if (Data.MaxConcurrentUsers > 0 && _store.OtherConnections(staff.Id, machineName) >= Data.MaxConcurrentUsers)
                {
                    Fail("ERROR: You Have Exceeded the Maximum Number of Concurrent Users.", 5, out errorDescription, out statusNumber, out statusDescription);
                }
                else
                {
                    _store.TerminalOf(machineName).StaffId = staff.Id;
                    connectionId = _store.OpenConnection(staff.Id, machineName);
                    data = Store.Bytes(staff.Record);
                    Succeed(out errorDescription, out statusNumber, out statusDescription);
                }
            }
        }

        public void WS_TS_Staff_Logout(string version, string key, string firmCode, int connectionId, int staffId)
        {
            lock (_store)
            {
                int loggedOn;
                if (_store.Connections.TryGetValue(connectionId, out loggedOn) && loggedOn == staffId)
                {
                    _store.Connections.Remove(connectionId);
                }
            }
        }

        public void WS_TS_GetPreferences(string version, string key, string firmCode, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaPreferences { MinutesPerUnit = Data.MinutesPerUnit }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetUpdateSeqNumbers(string version, string key, string firmCode, int staffId, int staffEnteredById, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => _store.HighestSequences(staffId), ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetClientsList(string version, string key, string firmCode, int sequenceNumber, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaClientList { Items = Store.ListAfter(Data.Clients, sequenceNumber) }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetClient_Multi(string version, string key, string firmCode, string idList, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaClientMultiple { Clients = Store.ById(Data.Clients, Store.ParseIds(idList)) }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetGeneric_List(string version, string key, string firmCode, int connectionId, int sequenceNumber, string type, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaGenericList { Items = Store.ListAfter(KindOf(type).Entries(), sequenceNumber) }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetGeneric_Record_Multi(string version, string key, string firmCode, int connectionId, string idList, string type, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () =>
            {
                Kind kind = KindOf(type);
                IEnumerable<Entry> entries = kind.Entries();
                return kind.Multiple(Store.ParseIds(idList).Select(id => entries.FirstOrDefault(e => e.Id == id)).Where(e => e != null).Select(e => e.Item));
            }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetGeneric_Record(string version, string key, string firmCode, int connectionId, int id, string type, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            lock (_store)
            {
                Entry entry = null;
                if (Admit(firmCode, connectionId, out errorDescription, out statusNumber, out statusDescription))
                {
                    entry = KindOf(type).Entries().FirstOrDefault(e => e.Id == id);
                    if (entry == null)
                    {
                        Fail("ERROR: Record not found.", 6, out errorDescription, out statusNumber, out statusDescription);
                    }
                }
                data = entry == null ? null : Store.Bytes(entry.Item);
            }
        }

        public void WS_TS_GetMattersList(string version, string key, string firmCode, int sequenceNumber, int financialSequenceNumber, int clientId, int staffId, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaMatterList
            {
                Items = Data.Matters.Where(m => (clientId <= 0 || m.Record.ClientId == clientId) && (m.Seq > sequenceNumber || m.FinancialSeq > financialSequenceNumber))
                                    .Select(m => new LaMatterListItem { Id = m.Id, SequenceNumber = m.Seq, FinancialSequenceNumber = m.FinancialSeq }).ToArray()
            }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetMatter_Multi(string version, string key, string firmCode, string idList, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaMatterMultiple { Matters = Store.ById(Data.Matters, Store.ParseIds(idList)) }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetMatter(string version, string key, string firmCode, int id, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            lock (_store)
            {
                LaMatter matter = null;
                if (Admit(firmCode, connectionId, out errorDescription, out statusNumber, out statusDescription))
                {
                    matter = Store.ById(Data.Matters, new[] { id }).FirstOrDefault();
                    if (matter == null)
                    {
                        Fail("ERROR: Matter not found.", 6, out errorDescription, out statusNumber, out statusDescription);
                    }
                }
                data = matter == null ? null : Store.Bytes(matter);
            }
        }

        public void WS_TS_GetStaffList(string version, string key, string firmCode, int sequenceNumber, int departmentId, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaStaffList { Items = Store.ListAfter(Data.Staff, sequenceNumber) }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetStaffMember_Multi(string version, string key, string firmCode, string idList, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaStaffMultiple { Staff = Store.ById(Data.Staff.Cast<Entry<LaStaff>>(), Store.ParseIds(idList)) }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetTasks(string version, string key, string firmCode, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaTaskList { Tasks = Data.Tasks.Select(t => t.Record).ToArray() }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetTimeEntry_Multi(string version, string key, string firmCode, string idList, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaTimeEntryMultiple { TimeEntries = Store.ById(Data.TimeEntries, Store.ParseIds(idList)) }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetLastMatterTimeSheets(string version, string key, string firmCode, int matterId, int numberOfRecords, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaMatterTimeEntryList
            {
                Items = Store.LastOfMatter(Data.TimeEntries, matterId, numberOfRecords).Select(Store.EntryItem).ToArray()
            }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetLastMatterCostRecs(string version, string key, string firmCode, int matterId, int numberOfRecords, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaMatterCostRecoveryList
            {
                Items = Store.LastOfMatter(Data.CostRecoveries, matterId, numberOfRecords).Select(Store.EntryItem).ToArray()
            }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetTimeEntriesList2(string version, string key, string firmCode, int sequenceNumber, int invoiceSequenceNumber, int staffId, int matterId, int clientId, int staffEnteredById, int connectionId, int limitDays, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaTimeEntryList
            {
                Items = Store.EntriesAfter(Data.TimeEntries, staffId, sequenceNumber, invoiceSequenceNumber, limitDays)
                             .Where(e => matterId <= 0 || e.Record.MatterId == matterId).Select(Store.EntryItem).ToArray()
            }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_GetCostRec_List(string version, string key, string firmCode, int sequenceNumber, int invoiceSequenceNumber, int staffId, int matterId, int clientId, int connectionId, int limitDays, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            Answer(firmCode, connectionId, () => new LaCostRecoveryList
            {
                Items = Store.EntriesAfter(Data.CostRecoveries, staffId, sequenceNumber, invoiceSequenceNumber, limitDays)
                             .Where(e => matterId <= 0 || e.Record.MatterId == matterId).Select(Store.EntryItem).ToArray()
            }, ref errorDescription, ref statusNumber, ref statusDescription, ref data);
        }

        public void WS_TS_SaveTimeEntry(string version, string key, string firmCode, int id, string xml, string description, string comments, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref int codeUnique, ref int lacSequenceNumber, ref int invoiceStatusSequenceNumber)
        {
            SaveEntry(Data.TimeEntries, firmCode, xml, description, comments, connectionId, out errorDescription, out statusNumber, out statusDescription, ref codeUnique, ref lacSequenceNumber, ref invoiceStatusSequenceNumber);
        }

        public void WS_TS_SaveCostRecovery(string version, string key, string firmCode, int id, string xml, string description, string comments, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref int codeUnique, ref int lacSequenceNumber, ref int invoiceStatusSequenceNumber)
        {
            SaveEntry(Data.CostRecoveries, firmCode, xml, description, comments, connectionId, out errorDescription, out statusNumber, out statusDescription, ref codeUnique, ref lacSequenceNumber, ref invoiceStatusSequenceNumber);
        }

        /// <summary>
        /// Stores the time entry or cost recovery sent as XML, with the description and comments
        /// sent beside it, when its matter is known.
        /// </summary>
        private void SaveEntry<T>(List<Entry<T>> entries, string firmCode, string xml, string description, string comments, int connectionId, out string errorDescription, out int statusNumber, out string statusDescription, ref int codeUnique, ref int lacSequenceNumber, ref int invoiceStatusSequenceNumber)
            where T : LaEntry
        {
            lock (_store)
            {
                if (!Admit(firmCode, connectionId, out errorDescription, out statusNumber, out statusDescription)) return;
                T entry = Leap.Timesheet.Common.XmlHelper.Deserialize<T>(xml);
                if (!_store.MatterExists(entry.MatterId))
                {
                    Fail("ERROR: Matter " + entry.MatterId + " not found.", 7, out errorDescription, out statusNumber, out statusDescription);
                    return;
                }
                entry.Description = description;
                entry.Comments = comments;
                if (entry.StaffId <= 0) entry.StaffId = _store.Connections[connectionId];
                Entry<T> kept = _store.Keep(entries, entry);
                codeUnique = kept.Id;
                lacSequenceNumber = kept.Seq;
                invoiceStatusSequenceNumber = kept.InvoiceStatusSeq;
            }
        }
    }
}
