/*
 * Carries timesheet data between the application's object model and the LTS web service proxy.
 * Most calls turn the Authentication object, and for some calls a LaGenericList or a batch of
 * entries, into XML text. They encode that text as ASCII bytes, pass the bytes to one method on a
 * shared LtsService proxy, and deserialize the byte reply back into an object-model type. The list
 * calls that take a sequence number return a LaGenericList, which is the same type the matching
 * detail calls accept. The proxy is built lazily from the configured server address on first use;
 * TestConnection is the one exception and builds its own.
 */
using System;
using System.Text;
using System.Net;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Discovery;
using System.Web.Services.Protocols;
using System.CodeDom;


using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.ObjectModel.DataObjects.Server;

using Leap.Timesheet.Webservices;

namespace Leap.Timesheet.Providers
{
    /// <summary>
    /// Overrides the server data provider members of the same name, and each override maps to a
    /// single web-service method. Apart from the cached proxy, its only state is the inherited
    /// lockout and resync flags that FetchLockoutMode writes.
    /// </summary>
    public class LtsDataProvider : ObjectModel.DataObjects.Server.LtsDataProvider
    {
        /// <summary>
        /// Stays null until the Service getter first runs. After that, every member except
        /// TestConnection reuses this proxy.
        /// </summary>
        private LtsService _service;

        /// <summary>
        /// Does no work and does not create the proxy, so constructing a provider does not read the
        /// server settings.
        /// </summary>
        public LtsDataProvider()
        {

        }

        /// <summary>
        /// Creates the proxy on first access and returns the same instance afterwards.
        /// </summary>
        private LtsService Service
        {
            get
            {
                // The server address is read only on this first access. A later change to the
                // configured address does not reach this instance, because the cached proxy keeps
                // the address it was built with.
                if (_service == null)
                {
                    _service = GetService(Application.Instance.ServerSettings.TimesheetServer.Address);
                }
                return _service;
            }
        }

        /// <summary>
        /// This is the only place a proxy is built. The cached proxy and the one used in
        /// TestConnection are both created here from an address string.
        /// </summary>
        private LtsService GetService(string address)
        {
            return new LtsService(address);
        }

        /// <summary>
        /// Fetches a LaGenericList for the given sequence number. A null reply, or a reply that
        /// deserializes to null, gives an empty LaGenericList, so callers never receive null.
        /// Exceptions from serializing, the web call or deserializing are not caught here and reach
        /// the caller.
        /// </summary>
        public override LaGenericList GetClientList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            // Encoding.ASCII replaces any character outside the 7-bit range with '?'. The bytes
            // the server receives therefore match the serialized XML exactly only when all its
            // text is ASCII. The same encoding step is used throughout this class.
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            // seqNumber is passed through unchanged, so its meaning is set entirely by the server
            // method.
            byte[] response = Service.GetClientsList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                // Result is replaced only by a non-null object, which keeps the empty default when
                // the reply holds nothing usable.
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the credentials and a LaGenericList that names the clients wanted, and returns the
        /// full client records. Falls back to an empty LaClientMultiple on a null reply or a null
        /// deserialization.
        /// </summary>
        public override LaClientMultiple GetClients(Authentication auth, LaGenericList list)
        {
            LaClientMultiple result = new LaClientMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            // The argument order is fixed by the proxy method: credentials go first and the list
            // second. Swapping them would send the list where the server expects credentials.
            byte[] response = Service.GetClients(data1, data2);
            if (response != null)
            {
                LaClientMultiple obj = XmlHelper.Deserialize<LaClientMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as GetClientList, but it calls GetClientSpecialFeesList on the service. Its
        /// LaGenericList result is the input type that GetClientSpecialFees takes.
        /// </summary>
        public override LaGenericList GetClientSpecialFeeList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetClientSpecialFeesList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Returns full special-fee records for the entries in list. When the reply is null or
        /// deserializes to null, it returns an empty LaClientSpecialFeeMultiple instead.
        /// </summary>
        public override LaClientSpecialFeeMultiple GetClientSpecialFees(Authentication auth, LaGenericList list)
        {
            LaClientSpecialFeeMultiple result = new LaClientSpecialFeeMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetClientSpecialFees(data1, data2);
            if (response != null)
            {
                LaClientSpecialFeeMultiple obj = XmlHelper.Deserialize<LaClientSpecialFeeMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Calls the service's GetCostRecoveriesForTimesheet rather than a method named like this
        /// one. An empty LaCostRecoveryMultiple is the fallback result.
        /// </summary>
        public override LaCostRecoveryMultiple GetCostRecoveries(Authentication auth, LaGenericList list)
        {
            LaCostRecoveryMultiple result = new LaCostRecoveryMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetCostRecoveriesForTimesheet(data1, data2);
            if (response != null)
            {
                LaCostRecoveryMultiple obj = XmlHelper.Deserialize<LaCostRecoveryMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Sends the credentials together with three integers that pass through unchanged, plus a
        /// day count taken from user settings. It returns a LaCostRecoveryList, or an empty one
        /// when the reply is null or unusable.
        /// </summary>
        public override LaCostRecoveryList GetCostRecoveriesList(Authentication auth, int staffBilledByCu, int seqNumber, int invStatusSeqNumber)
        {
            LaCostRecoveryList result = new LaCostRecoveryList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            // DownloadDays is read from Application.Instance.UserSettings each time the method is
            // called rather than passed in. A change to that setting therefore affects the next
            // call without any change to callers.
            byte[] response = Service.GetCostRecoveriesListForTimesheet(data, staffBilledByCu, seqNumber, invStatusSeqNumber, Application.Instance.UserSettings.DownloadDays);
            if (response != null)
            {
                LaCostRecoveryList obj = XmlHelper.Deserialize<LaCostRecoveryList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// The server answers with a string, and only the exact text "0" gives true; the comparison
        /// is ordinal and case-sensitive. For example, "0" gives true, while "1", " 0" and "" all
        /// give false. Exceptions from the call are not caught in this overload.
        /// </summary>
        public override bool GetFirmPortability(Authentication auth)
        {
            bool result = false;
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            string isPort=Service.GetFirmPortability(data);
            if (isPort.Equals("0"))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Unlike the overload above, this one catches every exception. A network error, a timeout
        /// or any other failure therefore reads as false, and callers cannot tell a failure from a
        /// real false answer.
        /// </summary>
        public override bool GetFirmPortability(int firmCode)
        {
            bool result = false;
            try
            {
                result = Service.GetFirmPortabilityByFirmCode(firmCode);
            }
            catch (WebException)
            {
                result = false;
            }
            catch
            {
                result = false;
            }
            return result;

        }

        /// <summary>
        /// Returns null, not an empty object, when the reply is null or deserializes to null.
        /// Exceptions from the service call are not caught.
        /// </summary>
        public override Authentication GetFirmUsernamePassword(int key, int firmCode)
        {
            Authentication	result = null;
            byte[] response;
            response = Service.GetFirmUsernamePassword(123456789, firmCode);
            if (response != null)
            {
                Authentication obj = XmlHelper.Deserialize<Authentication>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }

            return result;

        }

        /// <summary>
        /// Passes matterCu and numberOfRecords straight to the server, which decides how many cost
        /// recoveries come back and which ones. The fallback is an empty LaCostRecoveryMultiple.
        /// </summary>
        public override LaCostRecoveryMultiple GetLastMatterCostRecoveries(Authentication auth, int matterCu, int numberOfRecords)
        {
            LaCostRecoveryMultiple result = new LaCostRecoveryMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] responseCostRecovery;

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);

            responseCostRecovery = Service.GetLastMatterCostRecoveries(data1, matterCu, numberOfRecords);

            if (responseCostRecovery != null)
            {
                LaCostRecoveryMultiple obj = XmlHelper.Deserialize<LaCostRecoveryMultiple>(responseCostRecovery);
                if (obj != null)
                {
                    result = obj;
                }

            }
            return result;
        }
        /// <summary>
        /// Mirrors GetLastMatterCostRecoveries for time entries, returning an empty
        /// LaTimeEntryMultiple when the reply is null or deserializes to null.
        /// </summary>
        public override LaTimeEntryMultiple GetLastMatterTimeEntries(Authentication auth, int matterCu, int numberOfRecords)
        {
            LaTimeEntryMultiple result = new LaTimeEntryMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] responseTimeEntry;

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);

            responseTimeEntry = Service.GetLastMatterTimeEntries(data1, matterCu, numberOfRecords);

            if (responseTimeEntry != null)
            {
                LaTimeEntryMultiple obj = XmlHelper.Deserialize<LaTimeEntryMultiple>(responseTimeEntry);
                if (obj != null)
                {
                    result = obj;
                }

            }
            return result;
        }

        /// <summary>
        /// The fallback is a newly constructed LaServerSetting. A missing reply therefore yields
        /// that type's default property values rather than null, so callers cannot distinguish "no
        /// settings" from defaults.
        /// </summary>
        public override LaServerSetting GetLacServerSetting(Authentication auth)
        {
            LaServerSetting result = new LaServerSetting();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] responseServerSetting;

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);

            responseServerSetting = Service.GetLacServerSetting(data1);
            if (responseServerSetting != null)
            {
                LaServerSetting obj = XmlHelper.Deserialize<LaServerSetting>(responseServerSetting);
                if (obj != null)
                {
                    result = obj;
                }

            }
            return result;

        }

        /// <summary>
        /// Returns full matter-category records for the entries in list, or an empty
        /// LaMatterCategoryMultiple.
        /// </summary>
        public override LaMatterCategoryMultiple GetMatterCategories(Authentication auth, LaGenericList list)
        {
            LaMatterCategoryMultiple result = new LaMatterCategoryMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetMatterCategories(data1, data2);
            if (response != null)
            {
                LaMatterCategoryMultiple obj = XmlHelper.Deserialize<LaMatterCategoryMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Calls the service's GetMatterCategoriesList. Its LaGenericList result is the input type
        /// GetMatterCategories accepts.
        /// </summary>
        public override LaGenericList GetMatterCategroyList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetMatterCategoriesList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Two-argument overload. It calls GetMattersList on the service and returns a
        /// LaGenericList, empty when the reply is null or deserializes to null.
        /// </summary>
        public override LaGenericList GetMatterList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetMattersList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// This overload also sends finSeqNumber and calls GetMattersListForTimesheet. It returns a
        /// LaMatterList instead of a LaGenericList, so the two GetMatterList overloads differ in
        /// result type as well as in the service method they use.
        /// </summary>
        public override LaMatterList GetMatterList(Authentication auth, int seqNumber, int finSeqNumber)
        {
            LaMatterList result = new LaMatterList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetMattersListForTimesheet(data, seqNumber, finSeqNumber);
            if (response != null)
            {
                LaMatterList obj = XmlHelper.Deserialize<LaMatterList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Returns full matter records for the entries in list, or an empty LaMatterMultiple.
        /// </summary>
        public override LaMatterMultiple GetMatters(Authentication auth, LaGenericList list)
        {
            LaMatterMultiple result = new LaMatterMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetMatters(data1, data2);
            if (response != null)
            {
                LaMatterMultiple obj = XmlHelper.Deserialize<LaMatterMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Calls GetMatterTypesList on the service, and its result is the input type that
        /// GetMatterTypes takes.
        /// </summary>
        public override LaGenericList GetMatterTypeList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetMatterTypesList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Returns full matter-type records for the entries in list, or an empty
        /// LaMatterTypeMultiple.
        /// </summary>
        public override LaMatterTypeMultiple GetMatterTypes(Authentication auth, LaGenericList list)
        {
            LaMatterTypeMultiple result = new LaMatterTypeMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetMatterTypes(data1, data2);
            if (response != null)
            {
                LaMatterTypeMultiple obj = XmlHelper.Deserialize<LaMatterTypeMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Has no empty fallback. It returns null on a null reply, and otherwise returns whatever
        /// Deserialize produces, so callers must check for null before reading any sequence number.
        /// </summary>
        public override SequenceNumbers GetMaxSeqNumbers(Authentication auth)
        {
            SequenceNumbers result = null;
            byte[] response;

            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);

            response = Service.GetMaxSequenceNumbers(data1);

            if (response != null)
            {
                result = XmlHelper.Deserialize<SequenceNumbers>(response);
            }
            return result;


        }

        /// <summary>
        /// Calls GetPaymentMethodsList on the service and returns a LaGenericList, empty when the
        /// reply is null or deserializes to null.
        /// </summary>
        public override LaGenericList GetPaymentMethodList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetPaymentMethodsList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Returns full payment-method records for the entries in list, or an empty
        /// LaPaymentMethodMultiple.
        /// </summary>
        public override LaPaymentMethodMultiple GetPaymentMethods(Authentication auth, LaGenericList list)
        {
            LaPaymentMethodMultiple result = new LaPaymentMethodMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetPaymentMethods(data1, data2);
            if (response != null)
            {
                LaPaymentMethodMultiple obj = XmlHelper.Deserialize<LaPaymentMethodMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Calls GetSpecialFeeSchedulesList on the service, and its result is the input type
        /// GetSpecialFeeSchedules accepts.
        /// </summary>
        public override LaGenericList GetSpecialFeeScheduleList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetSpecialFeeSchedulesList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns full special-fee-schedule records for the entries in list, or an empty
        /// LaSpecialFeeScheduleMultiple.
        /// </summary>
        public override LaSpecialFeeScheduleMultiple GetSpecialFeeSchedules(Authentication auth, LaGenericList list)
        {
            LaSpecialFeeScheduleMultiple result = new LaSpecialFeeScheduleMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetSpecialFeeSchedules(data1, data2);
            if (response != null)
            {
                LaSpecialFeeScheduleMultiple obj = XmlHelper.Deserialize<LaSpecialFeeScheduleMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }



        /// <summary>
        /// Calls GetStaffsList on the service and returns a LaGenericList, empty when the reply is
        /// null or deserializes to null.
        /// </summary>
        public override LaGenericList GetStaffList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetStaffsList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns full staff records for the entries in list, or an empty LaStaffMultiple.
        /// </summary>
        public override LaStaffMultiple GetStaffs(Authentication auth, LaGenericList list)
        {
            LaStaffMultiple result = new LaStaffMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetStaffs(data1, data2);
            if (response != null)
            {
                LaStaffMultiple obj = XmlHelper.Deserialize<LaStaffMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Calls the service's GetTaskCodesList. Its result is the input type GetTasks takes.
        /// </summary>
        public override LaGenericList GetTaskList(Authentication auth, int seqNumber)
        {
            LaGenericList result = new LaGenericList();
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

            byte[] response = Service.GetTaskCodesList(data, seqNumber);
            if (response != null)
            {
                LaGenericList obj = XmlHelper.Deserialize<LaGenericList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// Calls GetTaskCodes on the service and returns a LaTaskList rather than a "Multiple"
        /// type. The fallback is an empty LaTaskList.
        /// </summary>
        public override LaTaskList GetTasks(Authentication auth, LaGenericList list)
        {
            LaTaskList result = new LaTaskList();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetTaskCodes(data1, data2);
            if (response != null)
            {
                LaTaskList obj = XmlHelper.Deserialize<LaTaskList>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Calls GetTimeEntriesForTimesheet and returns the full time entries for the entries in
        /// list, or an empty LaTimeEntryMultiple.
        /// </summary>
        public override LaTimeEntryMultiple GetTimeEntries(Authentication auth, LaGenericList list)
        {
            LaTimeEntryMultiple result = new LaTimeEntryMultiple();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedListObject = XmlHelper.Serialize<LaGenericList>(list);

            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedListObject);

            byte[] response = Service.GetTimeEntriesForTimesheet(data1, data2);
            if (response != null)
            {
                LaTimeEntryMultiple obj = XmlHelper.Deserialize<LaTimeEntryMultiple>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;

        }

        /// <summary>
        /// The server replies with a whole LaTimeEntryMultiple, but only its first entry is
        /// returned. With three entries the first is returned and the other two are dropped. With a
        /// null array, zero entries, or a null reply, the result is null.
        /// </summary>
        public override LaTimeEntry GetTimeEntryByUUID(Authentication auth, string sUUID)
        {
            LaTimeEntry result = null;

            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);

            byte[] response = Service.GetTimeEntryByUUIDForTimesheet(data1, sUUID);
            if (response != null)
            {
                LaTimeEntryMultiple obj = XmlHelper.Deserialize<LaTimeEntryMultiple>(response);
                if (obj != null)
                {
                    // Checks both for a null array and for zero length before indexing, so an
                    // empty reply does not throw IndexOutOfRangeException.
                    if (obj.TimeEntries != null && obj.TimeEntries.Length > 0)
                        result = obj.TimeEntries[0];
                }
            }
            return result;
        }

        /// <summary>
        /// Works like GetTimeEntryByUUID but for cost recoveries. It returns the first element of
        /// CostRecoveries, or null when the reply is null, deserializes to null, or holds no
        /// entries.
        /// </summary>
        public override LaCostRecovery GetCostRecoveryByUUID(Authentication auth, string sUUID)
        {

            LaCostRecovery result = null;

            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);

            byte[] response = Service.GetCostRecoveryByUUIDForTimesheet(data1, sUUID);
            if (response != null)
            {
                LaCostRecoveryMultiple obj = XmlHelper.Deserialize<LaCostRecoveryMultiple>(response);
                if (obj != null)
                {
                    if (obj.CostRecoveries != null && obj.CostRecoveries.Length > 0)
                        result = obj.CostRecoveries[0];
                }
            }
            return result;


        }

        /// <summary>
        /// Differs from the other list getters in two ways. A null reply returns null rather than
        /// an empty list, and a null from Deserialize is passed on to the caller unchanged.
        /// </summary>
        public override LaTimeEntryList GetTimeEntryList(Authentication auth, int staffBilledByCu, int seqNumber, int invStatusSeqNumber)
        {
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);

            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);
            byte[] response;

            response = Service.GetTimeEntriesListForTimesheet(data, staffBilledByCu, seqNumber, invStatusSeqNumber, Application.Instance.UserSettings.DownloadDays);

            if (response == null)
                return null;

            // The bytes are decoded to a string as ASCII first, and then the string form of
            // Deserialize is used rather than the byte form the other methods call.
            string str = System.Text.Encoding.ASCII.GetString(response);
            return XmlHelper.Deserialize<LaTimeEntryList>(str);
        }

        /// <summary>
        /// Uploads the whole batch in a single call and returns the server's ResponseMessage. When
        /// the reply is null or deserializes to null, a default ResponseMessage is returned, so
        /// callers must read its contents to judge whether the save succeeded.
        /// </summary>
        public override ResponseMessage SaveCostRecoveries(Authentication auth, LaCostRecoveryMultiple multi)
        {
            ResponseMessage result = new ResponseMessage();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedMultiObject = XmlHelper.Serialize<LaCostRecoveryMultiple>(multi);


            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedMultiObject);

            byte[] response = Service.SaveCostRecoveries(data1, data2);
            if (response != null)
            {
                ResponseMessage obj = XmlHelper.Deserialize<ResponseMessage>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Same upload pattern as SaveCostRecoveries, but for a LaTimeEntryMultiple, calling
        /// SaveTimeEntries on the service.
        /// </summary>
        public override ResponseMessage SaveTimeEntries(Authentication auth, LaTimeEntryMultiple multi)
        {
            ResponseMessage result = new ResponseMessage();
            string xmlSerializedAuthObject = XmlHelper.Serialize<Authentication>(auth);
            string xmlSerializedMultiObject = XmlHelper.Serialize<LaTimeEntryMultiple>(multi);


            byte[] data1 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedAuthObject);
            byte[] data2 = System.Text.Encoding.ASCII.GetBytes(xmlSerializedMultiObject);

            byte[] response = Service.SaveTimeEntries(data1, data2);
            if (response != null)
            {
                ResponseMessage obj = XmlHelper.Deserialize<ResponseMessage>(response);
                if (obj != null)
                {
                    result = obj;
                }
            }
            return result;
        }

        /// <summary>
        /// Refreshes the inherited lockout and resync flags from the firm record, saves that
        /// record, and returns IsLockedOut. If no firm comes back, or any exception occurs, the
        /// flags keep their previous values, so the returned value is the last known lockout state.
        /// </summary>
        public override bool FetchLockoutMode(Authentication oAuth)
        {
            Firm oFirm = null;
            
                try
                {
                    // FetchFirmDetails logs and swallows its own failures. A server error
                    // therefore shows up here as a null firm rather than as an exception.
                    oFirm = FetchFirmDetails(oAuth);
                    if (oFirm != null)
                    {
                        _isLockedOut = oFirm.IsLockOut;
                        _ptsResync = oFirm.IsResynch;
                    }
                    // Save runs only after both flags have been copied. If Save throws, the
                    // exception is logged below and the flags stay updated.
                    if (oFirm != null) 
                        oFirm.Save();
                }
                catch (Exception exx)
                {
                    Leap.Timesheet.Common.LogHelper.LogError("LtsProvider:FetchLockoutMode() - Error in fetching the lockout status.", exx);
                }

            return IsLockedOut ;

        }


        /// <summary>
        /// Any failure in serializing, in the web call or in deserializing is logged and turned
        /// into a null result. Callers see null for every kind of error and cannot tell them apart.
        /// </summary>
        public override Firm FetchFirmDetails(Authentication oAuth)
        {
            Firm oFirm = null;

            try
            {

                string xmlSerializedObject = XmlHelper.Serialize<Authentication>(oAuth);
                byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);

                byte[] response;
                response = Service.GetFirmDetails(data);
                oFirm = XmlHelper.Deserialize<Firm>(response);
            }
            catch (Exception exx)
            {
                Leap.Timesheet.Common.LogHelper.LogError("LtsProvider:FetchFirmDetails() - Error in fetching the PTS firm details.", exx);
            }
            return oFirm;
        }


        /// <summary>
        /// Builds a separate proxy for the given address, so testing a candidate address never
        /// replaces the cached proxy. Any exception, whether a web error or not, yields false.
        /// </summary>
        public override bool TestConnection(string address)
        {
            try
            {
                LtsService svc = GetService(address);
                // The proxy Timeout is in milliseconds, so 5000 limits the Ping to five seconds
                // instead of the proxy's default timeout.
                svc.Timeout = 5000;
                svc.Ping();
                return true;
            }
            catch (WebException)
            {
                return false;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// A null auth returns false without any network call. This is the only call that sends a
        /// proxy object instead of XML bytes.
        /// </summary>
        public override bool Authenticate(Authentication auth)
        {
            bool result = false;

            if (auth == null)
                return false;

            try
            {
                // The proxy's generated Authentication type exposes its members under
                // backing-field names. Each value is therefore copied by hand from the
                // object-model Authentication into this type.
                LTS_Server.Authentication obj = new Leap.Timesheet.Webservices.LTS_Server.Authentication();
                obj.FirmCodek__BackingField = auth.FirmCode;
                obj.UserNamek__BackingField = auth.UserName;
                obj.Passwordk__BackingField = auth.Password;

                result = Service.Authenticate(obj);
            }
            catch (WebException)
            {
                return false;
            }
            catch (Exception exx)
            {
                Common.LogHelper.LogInfo("Unable to authenticate with LTS Server: " + exx.Message);
                return false;
            }
            return result;
        }

        /// <summary>
        /// Sends the serialized credentials along with a separate user name, password and machine
        /// name as plain string arguments.
        /// </summary>
        public override LaLogOnResponse LogOn(Authentication auth, string usr, string pwd, string machineName)
        {
            LaLogOnResponse result = null;
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);
            byte[] response;
            response = Service.LogOn(data, usr, pwd, machineName);

            // A parse failure is written to the console and null is returned. A null or empty
            // response also gives null.
            if (response != null && response.Length > 0)
            {
                // The reply is decoded as ASCII text, and the string is then parsed into a
                // LaLogOnResponse.
                string str = System.Text.Encoding.ASCII.GetString(response);
                try
                {
                    result = XmlHelper.Deserialize<LaLogOnResponse>(str);
                }
                catch (Exception exx)
                {
                    Console.WriteLine("Error occured in LtsDataProvider.LogOn() => " + exx.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Calls LogOnByMachineName without a separate user name or password. Unlike the
        /// four-argument overload, a parse exception here is not caught and reaches the caller. A
        /// null or empty reply still gives null.
        /// </summary>
        public override LaLogOnResponse LogOn(Authentication auth, string machineName)
        {
            LaLogOnResponse result = null;
            string xmlSerializedObject = XmlHelper.Serialize<Authentication>(auth);
            byte[] data = System.Text.Encoding.ASCII.GetBytes(xmlSerializedObject);
            byte[] response;
            response = Service.LogOnByMachineName(data,  machineName);

            if (response != null && response.Length > 0)
            {
                string str = System.Text.Encoding.ASCII.GetString(response);
                result = XmlHelper.Deserialize<LaLogOnResponse>(str);
            }
            return result;
        }

    }
}
