/*
 * Calls the accounting server's SOAP operations over HTTP through the framework's
 * SoapHttpClientProtocol. Each public method names its operation in a SoapDocumentMethod attribute
 * and passes every argument to Invoke in declaration order, including the current values of ref
 * arguments. It then copies the response array back into the ref or out arguments in the same
 * order. Most operations share one shape: version, key and firm code first, then the operation's
 * inputs and the connection id, then error text, status number, status text and a byte array for
 * the payload. Login supplies the connection id the other operations take, and logout can also be
 * sent without waiting.
 */
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Leap.Timesheet.Webservices
{
    /// <summary>
    /// SOAP client of the accounting server's timesheet web service. Each method sends its
    /// arguments and copies the ref and out values from the response back to the caller.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "LaServiceSoap", Namespace = Ns)]
    public class LaService : SoapHttpClientProtocol
    {
        /// <summary>
        /// A const so it can appear in attribute arguments; it is the XML namespace of every
        /// request and response element.
        /// </summary>
        public const string Ns = "http://tempuri.org/";

        public LaService(string url)
        {
            // Every call goes to this URL; changing Url later redirects the calls that follow.
            Url = url;
        }

        /// <summary>
        /// Sends the logout without waiting for the answer.
        /// </summary>
        public void WS_TS_Staff_LogoutAsync(string version, string key, string firmCode, int connectionId, int staffId)
        {
            // InvokeAsync finds WS_TS_Staff_Logout by name and uses that method's attribute, so
            // both must keep the same operation name and argument list. It returns at once, and
            // any failure reaches only OnLogoutCompleted, so a logout error is never raised to the
            // caller.
            InvokeAsync("WS_TS_Staff_Logout", new object[] { version, key, firmCode, connectionId, staffId }, OnLogoutCompleted, null);
        }

        /// <summary>
        /// Runs when the asynchronous logout finishes, posted to the synchronization context of the
        /// thread that started it, with the result or error in arg.
        /// </summary>
        private void OnLogoutCompleted(object arg)
        {
            // Nobody waits for the logout, so its outcome is dropped.
        }

        /// <summary>
        /// Sends the terminal bytes as input. The results array holds only the four ref values, in
        /// order, so results[3] is the returned data that replaces the caller's array.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetTerminal", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetTerminal(string version, string key, string firmCode, byte[] terminal, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            // The ref values go into the request as well, since the wrapped call sends every
            // parameter; whatever the caller holds in them is sent.
            object[] results = Invoke("WS_TS_GetTerminal", new object[] { version, key, firmCode, terminal, errorDescription, statusNumber, statusDescription, data });
            // Each cast assumes the type of the response element; a mismatched type throws
            // InvalidCastException instead of passing a wrong value on.
            errorDescription = (string)results[0];
            // statusNumber is an int, so a missing element here would fail the unboxing cast with
            // an exception rather than yield zero.
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            // The caller's array reference is replaced, not filled, so a buffer passed in is left
            // as it was.
            data = (byte[])results[3];
        }

        /// <summary>
        /// Takes the sequence number before the connection id. The positions in the object array
        /// must follow this signature, because Invoke binds values by position.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetClientsList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetClientsList(string version, string key, string firmCode, int sequenceNumber, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetClientsList", new object[] { version, key, firmCode, sequenceNumber, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Takes several ids as one idList string, sent as given with no formatting applied here.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetClient_Multi", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetClient_Multi(string version, string key, string firmCode, string idList, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetClient_Multi", new object[] { version, key, firmCode, idList, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// The connection id comes before the sequence number here, the reverse of
        /// WS_TS_GetClientsList, and a type string follows them; keep each order as it stands when
        /// editing.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetGeneric_List", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetGeneric_List(string version, string key, string firmCode, int connectionId, int sequenceNumber, string type, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetGeneric_List", new object[] { version, key, firmCode, connectionId, sequenceNumber, type, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Like WS_TS_GetGeneric_Record, but with an idList string in place of the single int id.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetGeneric_Record_Multi", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetGeneric_Record_Multi(string version, string key, string firmCode, int connectionId, string idList, string type, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetGeneric_Record_Multi", new object[] { version, key, firmCode, connectionId, idList, type, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Puts the connection id before the id and the type after it, whereas WS_TS_GetMatter puts
        /// the id before the connection id.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetGeneric_Record", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetGeneric_Record(string version, string key, string firmCode, int connectionId, int id, string type, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetGeneric_Record", new object[] { version, key, firmCode, connectionId, id, type, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// The only call here with a fifth ref value. The user name, password and machine name are
        /// sent together with whatever connectionId the caller holds.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_Staff_Login", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_Staff_Login(string version, string key, string firmCode, string userName, string password, string machineName, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data, ref int connectionId)
        {
            object[] results = Invoke("WS_TS_Staff_Login", new object[] { version, key, firmCode, userName, password, machineName, errorDescription, statusNumber, statusDescription, data, connectionId });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
            // Read from results[4], after the four shared values, matching its place as the last
            // parameter; the other operations here take this value as their connectionId.
            connectionId = (int)results[4];
        }

        /// <summary>
        /// Returns nothing and has no ref values, so the response array is not read;
        /// WS_TS_Staff_LogoutAsync reuses this method's attribute.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_Staff_Logout", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_Staff_Logout(string version, string key, string firmCode, int connectionId, int staffId)
        {
            // Invoke still throws on a SOAP fault or HTTP error even though the result is ignored.
            Invoke("WS_TS_Staff_Logout", new object[] { version, key, firmCode, connectionId, staffId });
        }

        /// <summary>
        /// Needs only the shared arguments and the connection id; the answer comes back in data.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetPreferences", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetPreferences(string version, string key, string firmCode, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetPreferences", new object[] { version, key, firmCode, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Sends two staff ids, staffId then staffEnteredById, ahead of the connection id.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetUpdateSeqNumbers", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetUpdateSeqNumbers(string version, string key, string firmCode, int staffId, int staffEnteredById, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetUpdateSeqNumbers", new object[] { version, key, firmCode, staffId, staffEnteredById, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Takes two sequence numbers, then a client id and a staff id. Swapping same-typed int
        /// arguments still compiles, so only this signature keeps their order right.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetMattersList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetMattersList(string version, string key, string firmCode, int sequenceNumber, int financialSequenceNumber, int clientId, int staffId, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetMattersList", new object[] { version, key, firmCode, sequenceNumber, financialSequenceNumber, clientId, staffId, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Same shape as WS_TS_GetClient_Multi, differing only in the operation it names.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetMatter_Multi", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetMatter_Multi(string version, string key, string firmCode, string idList, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetMatter_Multi", new object[] { version, key, firmCode, idList, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Asks for one record by its int id, placed before the connection id.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetMatter", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetMatter(string version, string key, string firmCode, int id, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetMatter", new object[] { version, key, firmCode, id, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Sends a department id between the sequence number and the connection id.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetStaffList", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetStaffList(string version, string key, string firmCode, int sequenceNumber, int departmentId, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetStaffList", new object[] { version, key, firmCode, sequenceNumber, departmentId, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Another idList call shaped like WS_TS_GetMatter_Multi.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetStaffMember_Multi", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetStaffMember_Multi(string version, string key, string firmCode, string idList, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetStaffMember_Multi", new object[] { version, key, firmCode, idList, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Like WS_TS_GetPreferences, it sends only the shared arguments and the connection id.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetTasks", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetTasks(string version, string key, string firmCode, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetTasks", new object[] { version, key, firmCode, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// An idList call whose result bytes come back in data.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetTimeEntry_Multi", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetTimeEntry_Multi(string version, string key, string firmCode, string idList, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetTimeEntry_Multi", new object[] { version, key, firmCode, idList, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Sends a matter id and a record count. The count is passed as given, with no limit
        /// applied here.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetLastMatterTimeSheets", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetLastMatterTimeSheets(string version, string key, string firmCode, int matterId, int numberOfRecords, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetLastMatterTimeSheets", new object[] { version, key, firmCode, matterId, numberOfRecords, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Same argument list as WS_TS_GetLastMatterTimeSheets, naming a different operation.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetLastMatterCostRecs", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetLastMatterCostRecs(string version, string key, string firmCode, int matterId, int numberOfRecords, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetLastMatterCostRecs", new object[] { version, key, firmCode, matterId, numberOfRecords, connectionId, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Has the longest argument list, nine ints after the firm code. A misplaced int still
        /// compiles and is simply sent in the wrong slot.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetTimeEntriesList2", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetTimeEntriesList2(string version, string key, string firmCode, int sequenceNumber, int invoiceSequenceNumber, int staffId, int matterId, int clientId, int staffEnteredById, int connectionId, int limitDays, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            // limitDays is the last input, after connectionId, whereas most calls here end their
            // inputs with connectionId.
            object[] results = Invoke("WS_TS_GetTimeEntriesList2", new object[] { version, key, firmCode, sequenceNumber, invoiceSequenceNumber, staffId, matterId, clientId, staffEnteredById, connectionId, limitDays, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Sends the entry as an xml string, with description and comments beside it. Instead of a
        /// data array, the response returns three ints (codeUnique, lacSequenceNumber and
        /// invoiceStatusSequenceNumber) at results[3] to results[5].
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_SaveTimeEntry", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_SaveTimeEntry(string version, string key, string firmCode, int id, string xml, string description, string comments, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref int codeUnique, ref int lacSequenceNumber, ref int invoiceStatusSequenceNumber)
        {
            // The three int refs are sent with their current values as well as read back.
            object[] results = Invoke("WS_TS_SaveTimeEntry", new object[] { version, key, firmCode, id, xml, description, comments, connectionId, errorDescription, statusNumber, statusDescription, codeUnique, lacSequenceNumber, invoiceStatusSequenceNumber });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            codeUnique = (int)results[3];
            lacSequenceNumber = (int)results[4];
            invoiceStatusSequenceNumber = (int)results[5];
        }

        /// <summary>
        /// Takes no arguments, and out parameters send nothing, so the request is empty; the two
        /// values come back as results[0] and results[1].
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_LAC_SOAP_Test", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_LAC_SOAP_Test(out System.DateTime serverDateTime, out int userCount)
        {
            // An empty array, because Invoke expects one element per request parameter and this
            // operation has none.
            object[] results = Invoke("WS_LAC_SOAP_Test", new object[0]);
            serverDateTime = (System.DateTime)results[0];
            userCount = (int)results[1];
        }

        /// <summary>
        /// Sends only the key, with no version, firm code or connection id, unlike the other
        /// operations here.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetInfoXML", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetInfoXML(string key, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            // Same four results as the other reads, in the same slots.
            object[] results = Invoke("WS_TS_GetInfoXML", new object[] { key, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Like WS_TS_GetTimeEntriesList2 without staffEnteredById, so clientId is followed
        /// directly by connectionId and limitDays.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_GetCostRec_List", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_GetCostRec_List(string version, string key, string firmCode, int sequenceNumber, int invoiceSequenceNumber, int staffId, int matterId, int clientId, int connectionId, int limitDays, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref byte[] data)
        {
            object[] results = Invoke("WS_TS_GetCostRec_List", new object[] { version, key, firmCode, sequenceNumber, invoiceSequenceNumber, staffId, matterId, clientId, connectionId, limitDays, errorDescription, statusNumber, statusDescription, data });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            data = (byte[])results[3];
        }

        /// <summary>
        /// Same arguments and the same three returned ints as WS_TS_SaveTimeEntry, naming the cost
        /// recovery operation.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_TS_SaveCostRecovery", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void WS_TS_SaveCostRecovery(string version, string key, string firmCode, int id, string xml, string description, string comments, int connectionId, ref string errorDescription, ref int statusNumber, ref string statusDescription, ref int codeUnique, ref int lacSequenceNumber, ref int invoiceStatusSequenceNumber)
        {
            object[] results = Invoke("WS_TS_SaveCostRecovery", new object[] { version, key, firmCode, id, xml, description, comments, connectionId, errorDescription, statusNumber, statusDescription, codeUnique, lacSequenceNumber, invoiceStatusSequenceNumber });
            errorDescription = (string)results[0];
            statusNumber = (int)results[1];
            statusDescription = (string)results[2];
            codeUnique = (int)results[3];
            lacSequenceNumber = (int)results[4];
            invoiceStatusSequenceNumber = (int)results[5];
        }

        /// <summary>
        /// The only method with a return value. It sends nothing, and Invoke puts a return value
        /// first, so results[0] is the int.
        /// </summary>
        [SoapDocumentMethod(Ns + "WS_LAC_TestLockout", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int WS_LAC_TestLockout()
        {
            // How long this blocks is bounded by the Timeout property inherited from the client
            // base class.
            object[] results = Invoke("WS_LAC_TestLockout", new object[0]);
            return (int)results[0];
        }
    }
}
