// Stand-in for the portable timesheet server's SOAP endpoint: each web method computed from the data file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.ObjectModel.DataObjects.Server;
using LtsAuthentication = Leap.Timesheet.Webservices.LTS_Server.Authentication;

namespace ServerStandIn
{
    /// <summary>
    /// The portable timesheet server's web methods. Data calls carry the firm's credentials as
    /// XML; with wrong credentials they answer nothing.
    /// </summary>
    public class LtsEndpoint
    {
        private readonly Store _store;

        public LtsEndpoint(Store store)
        {
            _store = store;
        }

        private StandInData Data
        {
            get { return _store.Data; }
        }

        private bool IsFirm(int firmCode, string userName, string password)
        {
            return firmCode.ToString() == Data.FirmCode && userName == Data.TimesheetServerUserName && password == Data.TimesheetServerPassword;
        }

        private bool Admit(byte[] auth)
        {
            if (auth == null) return false;
            Authentication credentials = Store.Read<Authentication>(auth);
            return IsFirm(credentials.FirmCode, credentials.UserName, credentials.Password);
        }

        /// <summary>
        /// The answer serialized, or null when the credentials are wrong.
        /// </summary>
        private byte[] Answer(byte[] auth, Func<object> answer)
        {
            lock (_store)
            {
                return Admit(auth) ? Store.Bytes(answer()) : null;
            }
        }

        private static int[] Ids(byte[] list)
        {
            LaGenericList ids = Store.Read<LaGenericList>(list);
            return (ids.Items ?? new LaListItem[0]).Select(i => i.Id).ToArray();
        }

        public void Ping()
        {
        }

        public bool Authenticate(LtsAuthentication auth)
        {
            lock (_store)
            {
                return auth != null && IsFirm(auth.FirmCodek__BackingField, auth.UserNamek__BackingField, auth.Passwordk__BackingField);
            }
        }

        public byte[] LogOn(byte[] auth, string usr, string pwd, string machineName)
        {
            lock (_store)
            {
                StaffEntry staff = Admit(auth) ? _store.FindStaff(usr, pwd) : null;
                if (staff == null) return new byte[0];
                _store.TerminalOf(machineName).StaffId = staff.Id;
                return Store.Bytes(new LaLogOnResponse(staff.Record, _store.OpenConnection(staff.Id, machineName)));
            }
        }

        public byte[] LogOnByMachineName(byte[] auth, string machineName)
        {
            lock (_store)
            {
                Terminal terminal = Data.Terminals.FirstOrDefault(t => string.Equals(t.MachineName, machineName, StringComparison.OrdinalIgnoreCase));
                StaffEntry staff = Admit(auth) && terminal != null ? Data.Staff.FirstOrDefault(s => s.Id == terminal.StaffId) : null;
                if (staff == null) return new byte[0];
                return Store.Bytes(new LaLogOnResponse(staff.Record, _store.OpenConnection(staff.Id, machineName)));
            }
        }

        public string GetFirmPortability(byte[] auth)
        {
            lock (_store)
            {
                return !Admit(auth) ? "" : Data.Portable ? "0" : "1";
            }
        }

        public bool GetFirmPortabilityByFirmCode(int firmCode)
        {
            lock (_store)
            {
                return firmCode.ToString() == Data.FirmCode && Data.Portable;
            }
        }

        public byte[] GetFirmUsernamePassword(int key, int firmCode)
        {
            lock (_store)
            {
                if (firmCode.ToString() != Data.FirmCode) return null;
                return Store.Bytes(new Authentication { FirmCode = firmCode, UserName = Data.TimesheetServerUserName, Password = Data.TimesheetServerPassword });
            }
        }

        public byte[] GetFirmDetails(byte[] auth)
        {
            return Answer(auth, () => Data.Firm);
        }

        public byte[] GetLacServerSetting(byte[] auth)
        {
            return Answer(auth, () => new LaServerSetting { Address = _store.LaAddress, FirmCode = Data.FirmCode, VersionDate = Data.VersionDate });
        }

        public byte[] GetMaxSequenceNumbers(byte[] auth)
        {
            return Answer(auth, () =>
            {
                LaSequenceNumbers highest = _store.HighestSequences(0);
                return new SequenceNumbers { Client = highest.Client, Matter = highest.Matter, Staff = highest.Staff, TimeEntry = highest.TimeEntry, CostRecovery = highest.CostRecovery };
            });
        }

        public byte[] GetClientsList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.Clients, seqNumber) });
        }

        public byte[] GetClients(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaClientMultiple { Clients = Store.ById(Data.Clients, Ids(list)) });
        }

        public byte[] GetClientSpecialFeesList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.ClientSpecialFees, seqNumber) });
        }

        public byte[] GetClientSpecialFees(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaClientSpecialFeeMultiple { ClientSpecialFees = Store.ById(Data.ClientSpecialFees, Ids(list)) });
        }

        public byte[] GetSpecialFeeSchedulesList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.SpecialFeeSchedules, seqNumber) });
        }

        public byte[] GetSpecialFeeSchedules(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaSpecialFeeScheduleMultiple { SpecialFeeSchedules = Store.ById(Data.SpecialFeeSchedules, Ids(list)) });
        }

        public byte[] GetMattersList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.Matters, seqNumber) });
        }

        public byte[] GetMattersListForTimesheet(byte[] auth, int seqNumber, int finSeqNumber)
        {
            return Answer(auth, () => new LaMatterList
            {
                Items = Data.Matters.Where(m => m.Seq > seqNumber || m.FinancialSeq > finSeqNumber)
                                    .Select(m => new LaMatterListItem { Id = m.Id, SequenceNumber = m.Seq, FinancialSequenceNumber = m.FinancialSeq }).ToArray()
            });
        }

        public byte[] GetMatters(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaMatterMultiple { Matters = Store.ById(Data.Matters, Ids(list)) });
        }

        public byte[] GetMatterTypesList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.MatterTypes, seqNumber) });
        }

        public byte[] GetMatterTypes(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaMatterTypeMultiple { MatterTypes = Store.ById(Data.MatterTypes, Ids(list)) });
        }

        public byte[] GetMatterCategoriesList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.MatterCategories, seqNumber) });
        }

        public byte[] GetMatterCategories(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaMatterCategoryMultiple { MatterCategories = Store.ById(Data.MatterCategories, Ids(list)) });
        }

        public byte[] GetPaymentMethodsList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.PaymentMethods, seqNumber) });
        }

        public byte[] GetPaymentMethods(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaPaymentMethodMultiple { PaymentMethods = Store.ById(Data.PaymentMethods, Ids(list)) });
        }

        public byte[] GetStaffsList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.Staff, seqNumber) });
        }

        public byte[] GetStaffs(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaStaffMultiple { Staff = Store.ById(Data.Staff, Ids(list)) });
        }

        public byte[] GetTaskCodesList(byte[] auth, int seqNumber)
        {
            return Answer(auth, () => new LaGenericList { Items = Store.ListAfter(Data.Tasks, seqNumber) });
        }

        public byte[] GetTaskCodes(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaTaskList { Tasks = Store.ById(Data.Tasks, Ids(list)) });
        }

        public byte[] GetTimeEntriesListForTimesheet(byte[] auth, int staffBilledByCu, int seqNumber, int invStatusSeqNumber, int downloadDays)
        {
            return Answer(auth, () => new LaTimeEntryList
            {
                Items = Store.EntriesAfter(Data.TimeEntries, staffBilledByCu, seqNumber, invStatusSeqNumber, downloadDays).Select(Store.EntryItem).ToArray()
            });
        }

        public byte[] GetCostRecoveriesListForTimesheet(byte[] auth, int staffBilledByCu, int seqNumber, int invStatusSeqNumber, int downloadDays)
        {
            return Answer(auth, () => new LaCostRecoveryList
            {
                Items = Store.EntriesAfter(Data.CostRecoveries, staffBilledByCu, seqNumber, invStatusSeqNumber, downloadDays).Select(Store.EntryItem).ToArray()
            });
        }

        public byte[] GetTimeEntriesForTimesheet(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaTimeEntryMultiple { TimeEntries = Store.ById(Data.TimeEntries, Ids(list)) });
        }

        public byte[] GetCostRecoveriesForTimesheet(byte[] auth, byte[] list)
        {
            return Answer(auth, () => new LaCostRecoveryMultiple { CostRecoveries = Store.ById(Data.CostRecoveries, Ids(list)) });
        }

        public byte[] GetLastMatterTimeEntries(byte[] auth, int matterCu, int numberOfRecords)
        {
            return Answer(auth, () => new LaTimeEntryMultiple
            {
                TimeEntries = Store.LastOfMatter(Data.TimeEntries, matterCu, numberOfRecords).Select(e => e.Record).ToArray()
            });
        }

        public byte[] GetLastMatterCostRecoveries(byte[] auth, int matterCu, int numberOfRecords)
        {
            return Answer(auth, () => new LaCostRecoveryMultiple
            {
                CostRecoveries = Store.LastOfMatter(Data.CostRecoveries, matterCu, numberOfRecords).Select(e => e.Record).ToArray()
            });
        }

        public byte[] GetTimeEntryByUUIDForTimesheet(byte[] auth, string uuid)
        {
            return Answer(auth, () => new LaTimeEntryMultiple { TimeEntries = Data.TimeEntries.Where(e => e.Record.Uuid == uuid).Select(e => e.Record).ToArray() });
        }

        public byte[] GetCostRecoveryByUUIDForTimesheet(byte[] auth, string uuid)
        {
            return Answer(auth, () => new LaCostRecoveryMultiple { CostRecoveries = Data.CostRecoveries.Where(e => e.Record.Uuid == uuid).Select(e => e.Record).ToArray() });
        }

        public byte[] SaveTimeEntries(byte[] auth, byte[] multi)
        {
            return Save(auth, Store.Read<LaTimeEntryMultiple>(multi).TimeEntries, Data.TimeEntries);
        }

        public byte[] SaveCostRecoveries(byte[] auth, byte[] multi)
        {
            return Save(auth, Store.Read<LaCostRecoveryMultiple>(multi).CostRecoveries, Data.CostRecoveries);
        }

        /// <summary>
        /// Stores every record when all name a known matter; otherwise stores none and says which
        /// matter is missing.
        /// </summary>
        private byte[] Save<T>(byte[] auth, T[] records, List<Entry<T>> entries) where T : LaEntry
        {
            lock (_store)
            {
                records = records ?? new T[0];
                var response = new ResponseMessage();
                T unknown = records.FirstOrDefault(r => !_store.MatterExists(r.MatterId));
                if (!Admit(auth))
                {
                    response.Message = "Authentication failed.";
                }
                else if (unknown != null)
                {
                    response.Message = "Matter " + unknown.MatterId + " not found.";
                }
                else
                {
                    response.Ids = records.Select(r => _store.Keep(entries, r).Id).ToArray();
                    response.Success = true;
                    response.Message = response.Ids.Length + " saved.";
                }
                return Store.Bytes(response);
            }
        }
    }
}
