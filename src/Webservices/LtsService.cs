/*
 * Wraps a remote SOAP service in one typed method per operation, each a thin call to the inherited
 * Invoke that sends the arguments and casts the first returned value. Almost every call takes an
 * opaque byte array as its first argument and returns another byte array. This class never reads
 * or builds the contents of those arrays, so their encoding, decoding and meaning belong to
 * callers. A caller builds LtsService with the endpoint URL and then calls operations in whatever
 * order its own protocol needs. No state is kept between calls besides what the inherited protocol
 * object holds, such as Url. The nested Authentication type is the only structured value sent, and
 * only Authenticate sends it.
 */
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Leap.Timesheet.Webservices
{
    /// <summary>
    /// SOAP client of the portable timesheet server. Data objects travel as XML in byte arrays.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "LtsServiceSoap", Namespace = Ns)]
    public class LtsService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used for the binding, every request and response wrapper element, every SOAP action (Ns
        /// followed by the operation name) and the Authentication type. Changing it alters every
        /// action and element name sent at once.
        /// </summary>
        public const string Ns = "http://tempuri.org/";

        /// <summary>
        /// Only the endpoint is set here. Timeouts, credentials and proxy keep the
        /// SoapHttpClientProtocol defaults unless a caller sets them after construction.
        /// </summary>
        public LtsService(string url)
        {
            // Invoke posts to this address on every call. Because Url stays settable, the same
            // instance can later be pointed at another server.
            Url = url;
        }

        /// <summary>
        /// Every operation here uses document/literal, wrapped style. The arguments become child
        /// elements of one element named after the operation in Ns, and each element takes the name
        /// of its C# parameter, so renaming or reordering parameters changes the message sent. Byte
        /// arrays travel as base64 text.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetClientsList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetClientsList(byte[] auth, int seqNumber)
        {
            // Invoke finds this method's attributes by the name given, so the string must stay
            // equal to the C# method name. The call is synchronous, and a server fault comes back
            // as a thrown SoapException rather than a returned value, so callers get no error code
            // from here.
            object[] results = Invoke("GetClientsList", new object[] { auth, seqNumber });
            // Index 0 holds the return value. None of these operations has out parameters, so
            // nothing useful follows it.
            return (byte[])results[0];
        }

        /// <summary>
        /// Where GetClientsList takes an int, this takes a byte array list, which is sent
        /// unchanged; its contents are set entirely by the caller.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetClients", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetClients(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetClients", new object[] { auth, list });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetClientSpecialFeesList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetClientSpecialFeesList(byte[] auth, int seqNumber)
        {
            object[] results = Invoke("GetClientSpecialFeesList", new object[] { auth, seqNumber });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetClientSpecialFees", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetClientSpecialFees(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetClientSpecialFees", new object[] { auth, list });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetCostRecoveriesForTimesheet", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetCostRecoveriesForTimesheet(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetCostRecoveriesForTimesheet", new object[] { auth, list });
            return (byte[])results[0];
        }

        /// <summary>
        /// The four ints after auth are sent in this order, each as an element named after its
        /// parameter. No range check is made here, so zero or negative values reach the server
        /// unchanged.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetCostRecoveriesListForTimesheet", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetCostRecoveriesListForTimesheet(byte[] auth, int staffBilledByCu, int seqNumber, int invStatusSeqNumber, int downloadDays)
        {
            // Invoke pairs array values with parameters by position, so this array must follow the
            // parameter order declared above.
            object[] results = Invoke("GetCostRecoveriesListForTimesheet", new object[] { auth, staffBilledByCu, seqNumber, invStatusSeqNumber, downloadDays });
            return (byte[])results[0];
        }

        /// <summary>
        /// Unlike most calls here, the result is cast to string, not to a byte array.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetFirmPortability", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetFirmPortability(byte[] auth)
        {
            object[] results = Invoke("GetFirmPortability", new object[] { auth });
            return (string)results[0];
        }

        /// <summary>
        /// Takes no auth array, only the firm code, and returns a plain bool. A server fault still
        /// surfaces as an exception rather than as false.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetFirmPortabilityByFirmCode", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool GetFirmPortabilityByFirmCode(int firmCode)
        {
            object[] results = Invoke("GetFirmPortabilityByFirmCode", new object[] { firmCode });
            return (bool)results[0];
        }

        /// <summary>
        /// Takes two ints and no auth array, yet returns a byte array like the calls that do take
        /// one. This class gives key no meaning of its own.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetFirmUsernamePassword", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetFirmUsernamePassword(int key, int firmCode)
        {
            object[] results = Invoke("GetFirmUsernamePassword", new object[] { key, firmCode });
            return (byte[])results[0];
        }

        /// <summary>
        /// numberOfRecords and matterCu go out with no check here, so zero or a negative count is
        /// sent unchanged.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetLastMatterCostRecoveries", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetLastMatterCostRecoveries(byte[] auth, int matterCu, int numberOfRecords)
        {
            object[] results = Invoke("GetLastMatterCostRecoveries", new object[] { auth, matterCu, numberOfRecords });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetLastMatterTimeEntries", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetLastMatterTimeEntries(byte[] auth, int matterCu, int numberOfRecords)
        {
            object[] results = Invoke("GetLastMatterTimeEntries", new object[] { auth, matterCu, numberOfRecords });
            return (byte[])results[0];
        }

        /// <summary>
        /// Takes only auth, like GetMaxSequenceNumbers and GetFirmDetails.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetLacServerSetting", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetLacServerSetting(byte[] auth)
        {
            object[] results = Invoke("GetLacServerSetting", new object[] { auth });
            return (byte[])results[0];
        }

        /// <summary>
        /// Here the full call comes before its List partner. The order of methods in the class has
        /// no effect on the messages sent.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetMatterCategories", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetMatterCategories(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetMatterCategories", new object[] { auth, list });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetMatterCategoriesList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetMatterCategoriesList(byte[] auth, int seqNumber)
        {
            object[] results = Invoke("GetMatterCategoriesList", new object[] { auth, seqNumber });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetMattersList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetMattersList(byte[] auth, int seqNumber)
        {
            object[] results = Invoke("GetMattersList", new object[] { auth, seqNumber });
            return (byte[])results[0];
        }

        /// <summary>
        /// finSeqNumber is sent after seqNumber as a separate element. The two ints are not
        /// combined or compared here.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetMattersListForTimesheet", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetMattersListForTimesheet(byte[] auth, int seqNumber, int finSeqNumber)
        {
            object[] results = Invoke("GetMattersListForTimesheet", new object[] { auth, seqNumber, finSeqNumber });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetMatters", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetMatters(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetMatters", new object[] { auth, list });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetMatterTypesList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetMatterTypesList(byte[] auth, int seqNumber)
        {
            object[] results = Invoke("GetMatterTypesList", new object[] { auth, seqNumber });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetMatterTypes", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetMatterTypes(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetMatterTypes", new object[] { auth, list });
            return (byte[])results[0];
        }

        /// <summary>
        /// Takes only auth and returns a byte array. The seqNumber values that the List calls take
        /// are plain ints supplied by the caller, and this class does not link them to this result.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetMaxSequenceNumbers", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetMaxSequenceNumbers(byte[] auth)
        {
            object[] results = Invoke("GetMaxSequenceNumbers", new object[] { auth });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetPaymentMethodsList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetPaymentMethodsList(byte[] auth, int seqNumber)
        {
            object[] results = Invoke("GetPaymentMethodsList", new object[] { auth, seqNumber });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetPaymentMethods", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetPaymentMethods(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetPaymentMethods", new object[] { auth, list });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetSpecialFeeSchedulesList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetSpecialFeeSchedulesList(byte[] auth, int seqNumber)
        {
            object[] results = Invoke("GetSpecialFeeSchedulesList", new object[] { auth, seqNumber });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetSpecialFeeSchedules", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetSpecialFeeSchedules(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetSpecialFeeSchedules", new object[] { auth, list });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetStaffsList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetStaffsList(byte[] auth, int seqNumber)
        {
            object[] results = Invoke("GetStaffsList", new object[] { auth, seqNumber });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetStaffs", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetStaffs(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetStaffs", new object[] { auth, list });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetTaskCodesList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetTaskCodesList(byte[] auth, int seqNumber)
        {
            object[] results = Invoke("GetTaskCodesList", new object[] { auth, seqNumber });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetTaskCodes", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetTaskCodes(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetTaskCodes", new object[] { auth, list });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetTimeEntriesForTimesheet", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetTimeEntriesForTimesheet(byte[] auth, byte[] list)
        {
            object[] results = Invoke("GetTimeEntriesForTimesheet", new object[] { auth, list });
            return (byte[])results[0];
        }

        /// <summary>
        /// The uuid is sent as a plain string element, not inside a byte array, and no format check
        /// is made on it here.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetTimeEntryByUUIDForTimesheet", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetTimeEntryByUUIDForTimesheet(byte[] auth, string uuid)
        {
            object[] results = Invoke("GetTimeEntryByUUIDForTimesheet", new object[] { auth, uuid });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetCostRecoveryByUUIDForTimesheet", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetCostRecoveryByUUIDForTimesheet(byte[] auth, string uuid)
        {
            object[] results = Invoke("GetCostRecoveryByUUIDForTimesheet", new object[] { auth, uuid });
            return (byte[])results[0];
        }

        /// <summary>
        /// Same five-argument shape and order as GetCostRecoveriesListForTimesheet. The same
        /// positional pairing rule applies to its object array.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetTimeEntriesListForTimesheet", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetTimeEntriesListForTimesheet(byte[] auth, int staffBilledByCu, int seqNumber, int invStatusSeqNumber, int downloadDays)
        {
            object[] results = Invoke("GetTimeEntriesListForTimesheet", new object[] { auth, staffBilledByCu, seqNumber, invStatusSeqNumber, downloadDays });
            return (byte[])results[0];
        }

        /// <summary>
        /// The multi array goes out unchanged. The returned byte array is whatever the server sends
        /// back and is not inspected here.
        /// </summary>
        [SoapDocumentMethod(Ns + "SaveCostRecoveries", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] SaveCostRecoveries(byte[] auth, byte[] multi)
        {
            object[] results = Invoke("SaveCostRecoveries", new object[] { auth, multi });
            return (byte[])results[0];
        }

        /// <summary>
        /// Same shape as SaveCostRecoveries: auth plus one opaque multi array in, one opaque array
        /// out.
        /// </summary>
        [SoapDocumentMethod(Ns + "SaveTimeEntries", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] SaveTimeEntries(byte[] auth, byte[] multi)
        {
            object[] results = Invoke("SaveTimeEntries", new object[] { auth, multi });
            return (byte[])results[0];
        }

        [SoapDocumentMethod(Ns + "GetFirmDetails", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetFirmDetails(byte[] auth)
        {
            object[] results = Invoke("GetFirmDetails", new object[] { auth });
            return (byte[])results[0];
        }

        /// <summary>
        /// Takes no arguments and returns nothing. It either returns normally or throws, so a
        /// normal return is the only signal it gives.
        /// </summary>
        [SoapDocumentMethod(Ns + "Ping", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Ping()
        {
            // The result array is discarded because the operation declares no return value.
            Invoke("Ping", new object[0]);
        }

        /// <summary>
        /// The only call with a structured argument. Authentication is serialized field by field as
        /// XML in Ns rather than passed as a byte array, and no auth byte array is sent alongside
        /// it.
        /// </summary>
        [SoapDocumentMethod(Ns + "Authenticate", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool Authenticate(LTS_Server.Authentication auth)
        {
            // The bool is the server's answer. A fault still throws rather than returning false.
            object[] results = Invoke("Authenticate", new object[] { auth });
            return (bool)results[0];
        }

        /// <summary>
        /// The user name, password and machine name travel as three separate string elements beside
        /// the auth array, in the order given here.
        /// </summary>
        [SoapDocumentMethod(Ns + "LogOn", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] LogOn(byte[] auth, string usr, string pwd, string machineName)
        {
            object[] results = Invoke("LogOn", new object[] { auth, usr, pwd, machineName });
            return (byte[])results[0];
        }

        /// <summary>
        /// Same as LogOn but without usr and pwd: only the machine name is sent with auth.
        /// </summary>
        [SoapDocumentMethod(Ns + "LogOnByMachineName", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] LogOnByMachineName(byte[] auth, string machineName)
        {
            object[] results = Invoke("LogOnByMachineName", new object[] { auth, machineName });
            return (byte[])results[0];
        }
    }

    /// <summary>
    /// Static class used only as a container, so the credentials type is referred to as
    /// LTS_Server.Authentication.
    /// </summary>
    public static class LTS_Server
    {
        /// <summary>
        /// The server's own credentials type, as its service description names the fields.
        /// </summary>
        [XmlType(Namespace = LtsService.Ns)]
        public class Authentication
        {
            /// <summary>
            /// XmlSerializer writes public fields as elements named exactly after the fields, so
            /// these names, odd as they look, are what the server receives, and renaming one
            /// changes the XML. A null string field is left out of the message, while the int is
            /// always written, as 0 if never set.
            /// </summary>
            public int FirmCodek__BackingField;
            public string UserNamek__BackingField;
            public string Passwordk__BackingField;
        }
    }
}
