/*
 * Wraps the accounting web service behind the ObjectModel.LaDataProvider overrides. Each operation
 * makes a SOAP call and turns the reply's byte array into an object model type through XmlHelper.
 * Each request builds a fresh LaService for base.Address, or for an address passed in, using one
 * of three timeouts read from app settings at construction, and it sends the current connection
 * id. Every call writes its status into three ref fields shared by the whole instance.
 * CallSuccessful then reads those fields, throwing on an invalid connection or the user limit, and
 * the method either deserializes the payload or returns null or default. Save methods raise saved
 * or failed notifications and return a FirmCodeUniquePair filled with numbers from the server.
 */
using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Threading;
using System.Web.Services.Protocols;
using System.Collections.Generic;
using System.Configuration;

using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.Webservices;
using Leap.Timesheet.ObjectModel.DataObjects.Server;

namespace Leap.Timesheet.Providers
{
    /// <summary>
    /// Derives from a base class of the same name, so the base is written with its ObjectModel
    /// prefix to tell the two apart.
    /// </summary>
    public class LaDataProvider : ObjectModel.LaDataProvider
    {
        #region ivar

        /// <summary>
        /// Only CreateNewService sets this field; the request methods below build their own
        /// LaService through GetLacService or GetService.
        /// </summary>
        private LaService _service;
        /// <summary>
        /// The three status fields are filled by ref on each web method call and read afterwards by
        /// CallSuccessful and ErrorMessage, so they always describe the most recent call through
        /// this instance; LogOn can also put an exception message into _errorDescription.
        /// </summary>
        private string _errorDescription;
        private string _statusDescription;
        private int _statusNumber;

        /// <summary>
        /// Timeouts in milliseconds, fixed at construction: data calls use the general one,
        /// terminal, logon, logoff and info calls use the logon one, and TestConnection uses the
        /// ping one.
        /// </summary>
        private readonly int _generalServiceTimeout;
        private readonly int _logonServiceTimeout;
        private readonly int _pingServiceTimeout;

        #endregion

	    public LaDataProvider()
	    {
            // Only accept server certificates that pass the standard validation.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback((sender, cert, chain, errors) => errors == SslPolicyErrors.None);
            
            
            // Get the timeout values from the config file. If an error occurred, use default values.
            _generalServiceTimeout = GetTimeout("LacGeneralServiceTimeoutInMs", 20000);
            // Each setting falls back on its own, so LacLogonServiceTimeoutInMs="abc" gives 4000
            // while the general and ping values still come from config.
            _logonServiceTimeout = GetTimeout("LacLogonServiceTimeoutInMs", 4000);
            _pingServiceTimeout = GetTimeout("LacPingServiceTimeoutInMs", 2000);
	    }

        /// <summary>
        /// Reads an integer app setting in milliseconds. If the setting is missing or not a number,
        /// the error is logged and the given default is returned instead.
        /// </summary>
        private static int GetTimeout(string settingName, int defaultTimeout)
        {
            try
            {
                // int.Parse throws for a missing setting (null), for non-numeric text and for
                // values outside the int range, and the catch handles all three; "0" or "-5" parse
                // fine and are used as they are.
                return int.Parse(ConfigurationManager.AppSettings[settingName]);
            }
            catch (Exception ex)
            {
                LogHelper.LogError("Unable to determine the " + settingName, ex);
                return defaultTimeout;
            }
        }

        #region P

        /// <summary>
        /// Must be read straight after a web method call, because it only judges the status fields
        /// that call wrote. For two server messages it throws instead of returning false, so in
        /// methods without a try block those exceptions reach the caller instead of becoming null.
        /// </summary>
        private bool CallSuccessful
        {
            get
            {
                // Matched through ErrorMessage, so the text counts only when it sits in
                // _errorDescription or, if that is empty, in _statusDescription; the comparison is
                // exact and case-sensitive.
                if (ErrorMessage == "ERROR: Invalid Connection ID.")
                {
                    throw new InvalidConnectionIdException();
                }
                if (ErrorMessage == "ERROR: You Have Exceeded the Maximum Number of Concurrent Users.")
                {
                    throw new ObjectModel.LicenseException();
                }

                // Webmethod returned message back OK.
                return _statusNumber == 0 && _errorDescription == "Success";
            }
        }

        /// <summary>
        /// Builds a new proxy for each request, pointed at base.Address, so a change of address in
        /// the base takes effect on the next call.
        /// </summary>
        private LaService GetLacService(int iTimeoutInMs)
        {
            var service = GetService(base.Address);
            service.Timeout = iTimeoutInMs;
            return service;
        }

        private LaService GetService(string address)
        {
            return new LaService(address);
        }

        public override string ErrorMessage
		{
			get
            {
                // Example: error "" and status "Timed out" gives "Timed out"; when both are set,
                // only the error description is returned.
                return string.IsNullOrEmpty(_errorDescription) ? _statusDescription : _errorDescription;
			}
		}

        /// <summary>
        /// Replaces _service only; base.Address, which GetLacService uses, is left unchanged.
        /// </summary>
        public override void CreateNewService(string address)
        {
            _service = GetService(address);
        }

	    #endregion

		#region LA Functionality

        private int ConnectionId
        {
            // Read from the logon manager on each access, so every request sends the connection id
            // that is current at that moment.
            get { return Application.Instance.LogOnManager.ConnectionId; }
        }

		/// <summary>
		/// Uses the caller's address instead of base.Address, with the logon timeout; the terminal
		/// is sent as UTF-8 bytes of its XML. The catch-all turns transport faults, deserialization
		/// errors and CallSuccessful's exceptions into null, while the status fields keep whatever
		/// the call wrote.
		/// </summary>
		public override LaNewServerSetting FetchNewServerSetting(LaTerminal terminal, string address)
		{
			byte[] byteArray = null;

		    string xml = XmlHelper.Serialize(terminal);
		    byte[] utf8 = XmlHelper.StringToUTF8ByteArray(xml);

			var service = GetService(address);
            service.Timeout = _logonServiceTimeout;

            try
            {
			    service.WS_TS_GetTerminal(version, "12345", FirmCode,
									     utf8,
									     ref _errorDescription, ref _statusNumber, ref _statusDescription,
									     ref byteArray);

			    return CallSuccessful ? XmlHelper.Deserialize<LaNewServerSetting>(byteArray) : null;
            }
            catch
            {
                return null;
            }
		}

		/// <summary>
		/// Like most fetches below, this has no try block: transport faults and CallSuccessful's
		/// exceptions reach the caller, and only an unsuccessful status returns null.
		/// </summary>
		public override LaClientList FetchClientList(int sequenceNumber)
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetClientsList(version, "12345", FirmCode,
																	   sequenceNumber, ConnectionId,
																	   ref _errorDescription, ref _statusNumber,
																	   ref _statusDescription,
																	   ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaClientList>(byteArray) : null;
		}

		/// <summary>
		/// The id array goes to the server as one comma-delimited string built by GeneralUtilities,
		/// not as an array.
		/// </summary>
		public override LaClientMultiple FetchClientMultiple(int[] idList)
		{
			string csv = GeneralUtilities.ToCommaDelimitedString(idList);

			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetClient_Multi(version, "12345", 
                                                                        FirmCode,
																	    csv, ConnectionId,
																	    ref _errorDescription, ref _statusNumber,
																	    ref _statusDescription,
																	    ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaClientMultiple>(byteArray) : null;
		}

		/// <summary>
		/// Shared by every record kind that the service chooses by the type string;
		/// FetchMatterTypes passes "MatterType", for example, and the multiple and single-record
		/// helpers take the same string for the same kind.
		/// </summary>
		private LaGenericList FetchGenericList(string type, int sequenceNumber)
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetGeneric_List(version, "12345", FirmCode,
																		ConnectionId, sequenceNumber,
																		type, ref _errorDescription, ref _statusNumber,
																		ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaGenericList>(byteArray) : null;
		}

        /// <summary>
        /// Returns default(T) when the status is unsuccessful, so the result type decides what a
        /// failure looks like to the caller.
        /// </summary>
        private T FetchGenericMultiple<T>(string type, int[] idList)
        {
            string csv = GeneralUtilities.ToCommaDelimitedString(idList); 

            byte[] byteArray = null;

            GetLacService(_generalServiceTimeout).WS_TS_GetGeneric_Record_Multi(version, "12345", FirmCode,
                                                       ConnectionId,
                                                       csv,
                                                       type,
                                                       ref _errorDescription, ref _statusNumber, ref _statusDescription,
                                                       ref byteArray);

            return CallSuccessful ? XmlHelper.Deserialize<T>(byteArray) : default(T);
        }

	    /// <summary>
	    /// Fetches one record by id through the generic web method, using the same type strings as
	    /// the list and multiple helpers.
	    /// </summary>
	    private T FetchGenericRecord<T>(string type, int id)
        {
            byte[] byteArray = null;

            GetLacService(_generalServiceTimeout).WS_TS_GetGeneric_Record(version, "12345", FirmCode,
                                                       ConnectionId, id, type,
                                                       ref _errorDescription, ref _statusNumber, ref _statusDescription,
                                                       ref byteArray);

            return CallSuccessful ? XmlHelper.Deserialize<T>(byteArray) : default(T);
        }

		/// <summary>
		/// Client special fees and the fee schedule use the generic helpers, differing only in the
		/// type string and the result type.
		/// </summary>
		public override LaGenericList FetchClientSpecialFees(int sequenceNumber)
		{
            return FetchGenericList("Client_SpecialFees", sequenceNumber);
		}

        public override LaClientSpecialFeeMultiple FetchClientSpecialFeesMultiple(int[] idList)
        {
            return FetchGenericMultiple<LaClientSpecialFeeMultiple>("Client_SpecialFees", idList);
        }

		public override LaGenericList FetchSpecialFees(int sequenceNumber)
		{
            return FetchGenericList("SpecialFeeSchedule", sequenceNumber);
		}

        public override LaSpecialFeeScheduleMultiple FetchSpecialFeesMultiple(int[] idList)
        {
            return FetchGenericMultiple<LaSpecialFeeScheduleMultiple>("SpecialFeeSchedule", idList);
        }

		/// <summary>
		/// Uses the logon timeout. On success the deserialized staff record and the connection id
		/// from the server are wrapped together in the response.
		/// </summary>
		public override LaLogOnResponse LogOn( string username, string password, string machineName )
		{ 
			byte[] byteArray = null;
			// Filled by the service and only handed back inside the response; it is not stored
			// here.
			int connectionId = 0;

		    try
		    {
                GetLacService(_logonServiceTimeout).WS_TS_Staff_Login(version, "12345", FirmCode, username, password,
					machineName, ref _errorDescription, ref _statusNumber, ref _statusDescription,
					ref byteArray, ref connectionId);

                // Returns before deserializing, and ErrorMessage then holds the server's text.
                if (!CallSuccessful)
                    return null;

                LaStaff staff = XmlHelper.Deserialize<LaStaff>(byteArray);
		        return new LaLogOnResponse(staff, connectionId);
		    }
		    catch (LicenseException)
		    {
		        // Rethrown unchanged so the caller sees the user-limit case; without this clause
		        // the general catch below would turn it into null.
		        throw;
		    }
		    catch (Exception ex)
		    {
                // Copies the exception text into _errorDescription so ErrorMessage reports it;
                // this also covers the invalid-connection exception from CallSuccessful.
                _errorDescription = ex.Message;
				LogHelper.LogError("Error occur when logging on to accounting web service", ex);
				return null;
		    }
		}

		public override bool LogOff(int externalStaffId)
		{
            // Both guards return false without contacting the server: no current connection, or a
            // staff id of zero or less.
            if (ConnectionId <= 0) return false; // user was not logged on.

		    if (externalStaffId <= 0)
            {
                return false;
            }

		    // Starts the asynchronous logout and returns at once, so true means the request was
		    // sent, not that the server confirmed it; errors from the async call are not observed
		    // here.
		    GetLacService(_logonServiceTimeout).WS_TS_Staff_LogoutAsync(version, "12345", FirmCode, ConnectionId, externalStaffId);
		    return true;
		}

        public override LaPreferences FetchPreferences()
        {
            byte[] byteArray = null;

            GetLacService(_generalServiceTimeout).WS_TS_GetPreferences(version, "12345", FirmCode, ConnectionId, ref _errorDescription, ref _statusNumber, ref _statusDescription, ref byteArray);

            return CallSuccessful  ? XmlHelper.Deserialize<LaPreferences>(byteArray) : null;
        }

        public override LaSequenceNumbers FetchSequenceNumbers(int staffId, int staffEnteredById)
        {
            // Uses the current connection id; the overload below lets a caller such as a backup
            // path pass another one.
            return FetchSequenceNumbers(staffId, staffEnteredById, ConnectionId);
        }

        public override LaSequenceNumbers FetchSequenceNumbers(int staffId, int staffEnteredById, int iConnectionId)
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetUpdateSeqNumbers(version, "12345", FirmCode,
																			staffId, staffEnteredById, iConnectionId,
																			ref _errorDescription, ref _statusNumber,
																			ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaSequenceNumbers>(byteArray) : null;
		}

        #region Matters

		public override LaMatterList FetchMatterList( int sequenceNumber, int financialSequenceNumber )	
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetMattersList(version, "12345", FirmCode,
																	   sequenceNumber,
																	   financialSequenceNumber, 0, 0, ConnectionId,
																	   ref _errorDescription, ref _statusNumber,
																	   ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaMatterList>(byteArray) : null;
		}

		public override LaMatterMultiple FetchMatterMultiple( int[] idList )
		{
			string csv = GeneralUtilities.ToCommaDelimitedString(idList); 
			
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetMatter_Multi(version, "12345", 
                                                                        FirmCode,
																		csv, ConnectionId,
																		ref _errorDescription, ref _statusNumber,
																		ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaMatterMultiple>(byteArray) : null;
		}

		public override LaMatter FetchMatter(int id)
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetMatter(version, "12345", FirmCode, id, ConnectionId,
																  ref _errorDescription, ref _statusNumber,
																  ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaMatter>(byteArray) : null;
		}

        public override LaGenericList FetchMatterTypes(int sequenceNumber)
        {
            return FetchGenericList("MatterType", sequenceNumber);
        }

        public override LaMatterType FetchMatterType(int id)
        {
            return FetchGenericRecord<LaMatterType>("MatterType", id);
        }

        public override LaMatterTypeMultiple FetchMatterTypeMultiple(int[] idList)
        {
            return FetchGenericMultiple<LaMatterTypeMultiple>("MatterType", idList);
        }

        public override LaGenericList FetchMatterCategories(int sequenceNumber)
        {
            return FetchGenericList("MatterCategory", sequenceNumber);
        }

        public override LaMatterCategoryMultiple FetchMatterCategoryMultiple(int[] idList)
        {
            return FetchGenericMultiple<LaMatterCategoryMultiple>("MatterCategory", idList);
        }

        public override LaMatterCategory FetchMatterCategory(int id)
        {
            return FetchGenericRecord<LaMatterCategory>("MatterCategory", id);
        }
		#endregion

		#region Staff & Tasks

		public override LaStaffList FetchStaffList(int sequenceNumber)
		{
			byte[] byteArray = null;

			// Sends a fixed zero after the sequence number on every call.
			GetLacService(_generalServiceTimeout).WS_TS_GetStaffList(version, "12345", FirmCode,
																	sequenceNumber, 0,
																	ConnectionId,
																	ref _errorDescription, ref _statusNumber,
																	ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaStaffList>(byteArray) : null;
		}

		public override LaStaffMultiple FetchStaffMultiple(int[] idList)
		{
			string csv = GeneralUtilities.ToCommaDelimitedString(idList); 

			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetStaffMember_Multi(version, "12345",
                                                                             FirmCode,
																	         csv, ConnectionId,
																	         ref _errorDescription, ref _statusNumber,
																	         ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaStaffMultiple>(byteArray) : null;
		}

		/// <summary>
		/// Sends no sequence number, unlike the list fetches around it.
		/// </summary>
		public override LaTaskList FetchTasks()
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetTasks(version, "12345", FirmCode, ConnectionId,
																 ref _errorDescription, ref _statusNumber,
																 ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaTaskList>(byteArray) : null;
		}


        public override LaGenericList FetchProfiles(int sequenceNumber)
        {
            return FetchGenericList("TaskCode_Profile", sequenceNumber);
        }

        public override LaProfile FetchProfile(int id)
        {
            return FetchGenericRecord<LaProfile>("TaskCode_Profile", id);
        }
        #endregion

		public override LaTimeEntryMultiple FetchTimeEntryMultiple(int[] idList)
		{
			byte[] byteArray = null;
            string csv = GeneralUtilities.ToCommaDelimitedString(idList); 

			GetLacService(_generalServiceTimeout).WS_TS_GetTimeEntry_Multi(version, "12345", FirmCode,
																		   csv, ConnectionId,
																		   ref _errorDescription, ref _statusNumber,
																		   ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaTimeEntryMultiple>(byteArray) : null;
		}

		/// <summary>
		/// numberOfRecords is passed through unchanged, and the service decides how many entries it
		/// returns.
		/// </summary>
		public override LaMatterTimeEntryList FetchMatterTimeEntryList( int matterId, int numberOfRecords )
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetLastMatterTimeSheets(version, "12345",
																				FirmCode, matterId, numberOfRecords,
																				ConnectionId,
																				ref _errorDescription, ref _statusNumber,
																				ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaMatterTimeEntryList>(byteArray) : null;
		}

		public override LaMatterCostRecoveryList FetchMatterCostRecoveryList(int matterId, int numberOfRecords)
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetLastMatterCostRecs(version, "12345",
																			  FirmCode,
																			  matterId, numberOfRecords, ConnectionId,
																			  ref _errorDescription, ref _statusNumber,
																			  ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaMatterCostRecoveryList>(byteArray) : null;
		}

		#region Ledgers

		/// <summary>
		/// Office ledgers, trust accounts and trust ledgers all go through the generic helpers,
		/// differing only in type string and result type.
		/// </summary>
		public override LaGenericList FetchOfficeLedgerList(int sequenceNumber)
		{
            return FetchGenericList("OfficeLedger", sequenceNumber);
		}

        public override LaOfficeLedgerMultiple FetchOfficeLedgerMultiple(int[] idList)
        {
             return FetchGenericMultiple<LaOfficeLedgerMultiple>("OfficeLedger", idList);
        }

        public override LaGenericList FetchTrustAccountList(int sequenceNumber)
        {
            return FetchGenericList("TrustAccount", sequenceNumber);
        }

        public override LaTrustAccountMultiple FetchTrustAccountMultiple(int[] idList)
        {
            return FetchGenericMultiple<LaTrustAccountMultiple>("TrustAccount", idList);
        }

        public override LaGenericList FetchTrustLedgerList(int sequenceNumber)
        {
            return FetchGenericList("TrustLedger", sequenceNumber);
        }

        public override LaTrustLedgerMultiple FetchTrustLedgerMultiple(int[] idList)
        {
            return FetchGenericMultiple<LaTrustLedgerMultiple>("TrustLedger", idList);
        }

		#endregion

		public override LaTimeEntryList FetchTimeEntryList(int staffId, int sequenceNumber, int invoiceSequenceNumber, int limitDays)
		{
			byte[] byteArray = null;

			GetLacService(_generalServiceTimeout).WS_TS_GetTimeEntriesList2(version, "12345",
																		   FirmCode, sequenceNumber,
																		   invoiceSequenceNumber, staffId, 0, 0, 0,
																		   ConnectionId, limitDays,
																		   ref _errorDescription, ref _statusNumber,
																		   ref _statusDescription, ref byteArray);

			return CallSuccessful ? XmlHelper.Deserialize<LaTimeEntryList>(byteArray) : null;
		}

    	public override FirmCodeUniquePair SaveTimeEntry(LaTimeEntry timeEntry)
        {
            // The whole entry goes as XML, with Id, Description and Comments also sent as separate
            // arguments.
            string xml = XmlHelper.Serialize(timeEntry);

            // Start at zero, so a call that writes nothing leaves them at 0.
            int outCodeUnique = 0;
            int outLacSeq = 0;
            int outInvStatusSeq = 0;

            GetLacService(_generalServiceTimeout).WS_TS_SaveTimeEntry(version, "12345", FirmCode,
                                                       timeEntry.Id,
                                                       xml,
                                                       timeEntry.Description, timeEntry.Comments, 
                                                       ConnectionId,
                                                       ref _errorDescription, ref _statusNumber,
                                                       ref _statusDescription,
                                                       ref outCodeUnique, ref outLacSeq, ref outInvStatusSeq);

            // CallSuccessful can throw here; in that case neither save event is raised and nothing
            // is logged.
            if (!CallSuccessful)
            {
                OnTimeEntrySaveFailed(timeEntry, _errorDescription, _statusNumber, _statusDescription);
                LogHelper.LogError("LaDataProvider:SaveTimeEntry - Time Entry Saved failed - " + xml);
                // A failure returns a new, unfilled pair instead of null, so callers must check
                // its values to tell a failure apart.
                return new FirmCodeUniquePair();
            }
            // Copies the server's numbers: outputs 881, 42 and 7 give CodeUnique 881, LacSeqNumber
            // 42 and InvStatusSeqNumber 7.
            var pair = new FirmCodeUniquePair();
            pair.CodeUnique = outCodeUnique;
            pair.LacSeqNumber = outLacSeq;
            pair.InvStatusSeqNumber = outInvStatusSeq;

            LogHelper.LogInfo("LaDataProvider:SaveTimeEntry - Time Entry Saved successfully - " + timeEntry.Id + " Matter: " +
                                timeEntry.MatterId + " CodeUnique: " + outCodeUnique + " LacSeq: " + outLacSeq);
            
            // On each successful save, logs the full XML and the current call stack at warning
            // level.
            LogHelper.LogWarning("LaDataProvider:SaveTimeEntry - Time Slip sent to LAC - XML: " + xml);
            LogHelper.LogWarning("LaDataProvider:SaveTimeEntry - Time Entry sent to LAC - Stack trace: " + Environment.StackTrace);
                
            // Raised only after the pair is built and the logs are written; the pair is returned
            // once the handlers finish.
            OnTimeEntrySaved(timeEntry);
            
            return pair;
        }

        /// <summary>
        /// Same request as SaveTimeEntry, but with a connection id from the caller instead of the
        /// current logon, and without the XML and stack-trace warnings on success.
        /// </summary>
        public override FirmCodeUniquePair SaveTimeEntryForBackup(int iConnectionId, LaTimeEntry timeEntry)
        {
            string xml = XmlHelper.Serialize(timeEntry);

            int outCodeUnique = 0;
            int outLacSeq = 0;
            int outInvStatusSeq = 0;

            GetLacService(_generalServiceTimeout).WS_TS_SaveTimeEntry(version, "12345", FirmCode,
                                                       timeEntry.Id, 
                                                       xml,
                                                       timeEntry.Description, timeEntry.Comments,
                                                       iConnectionId,
                                                       ref _errorDescription, ref _statusNumber,
                                                       ref _statusDescription,
                                                       ref outCodeUnique, ref outLacSeq, ref outInvStatusSeq);

            if (!CallSuccessful)
            {
                OnTimeEntrySaveFailed(timeEntry, _errorDescription, _statusNumber, _statusDescription);
                LogHelper.LogError("LaDataProvider:SaveTimeEntryForBackup - Time Entry Saved failed - " + xml);
                return new FirmCodeUniquePair();
            }
            var pair = new FirmCodeUniquePair();
            pair.CodeUnique = outCodeUnique;
            pair.LacSeqNumber = outLacSeq;
            pair.InvStatusSeqNumber = outInvStatusSeq;

            LogHelper.LogInfo("LaDataProvider:SaveTimeEntryForBackup - Time Entry Saved successfully - " + timeEntry.Id + " Matter: " +
                                timeEntry.MatterId + " CodeUnique: " + outCodeUnique + " LacSeq: " + outLacSeq);
            
            OnTimeEntrySaved(timeEntry);
            
            return pair;
        }


        /// <summary>
        /// Uses the ping timeout and the address passed in, so a server can be checked before it
        /// becomes base.Address.
        /// </summary>
        public override bool TestConnection(string address)
        {
            try
            {
                var service = GetService(address);
                service.Timeout = _pingServiceTimeout;
                DateTime serverDateTime;
                int userCount;
                // The server time and user count are discarded; getting past this call is the
                // whole test.
                service.WS_LAC_SOAP_Test(out serverDateTime, out userCount);
                return true;
            }
            catch (Exception)
            {
                // Every failure, whether a timeout after the ping interval, a bad address or a
                // SOAP fault, gives false.
                return false;
            }
        }

		/// <summary>
		/// Sends no version, firm code or connection id, so it needs no logon state; it uses the
		/// logon timeout and the address passed in.
		/// </summary>
		public override LaInfo FetchInfo(string address)
		{
			byte[] byteArray = null;

			try
			{
				var service = GetService(address);
				service.Timeout = _logonServiceTimeout;

				service.WS_TS_GetInfoXML("12345",
                                         ref _errorDescription, ref _statusNumber, ref _statusDescription, ref byteArray);

				return CallSuccessful ? XmlHelper.Deserialize<LaInfo>(byteArray) : null;
            }
            catch
            {
                // Any exception, including those from CallSuccessful, becomes null here.
                return null;
            }
		}

        /// <summary>
        /// staffId and both sequence numbers are passed as given, with fixed zeros after staffId
        /// and limitDays after the connection id, as in FetchTimeEntryList.
        /// </summary>
        public override LaCostRecoveryList FetchCostRecoveryList(int staffId, int sequenceNumber, int invoiceSequenceNumber, int limitDays)
        {
            byte[] byteArray = null;

            GetLacService(_generalServiceTimeout).WS_TS_GetCostRec_List(version, "12345", FirmCode,
                                                       sequenceNumber, invoiceSequenceNumber, staffId, 0, 0, 
                                                       ConnectionId, limitDays,
                                                       ref _errorDescription, ref _statusNumber,
                                                       ref _statusDescription, ref byteArray);

            return CallSuccessful ? XmlHelper.Deserialize<LaCostRecoveryList>(byteArray) : null;
        }

        /// <summary>
        /// Multiple cost recoveries use the generic helper with "CostRecovery", while the list
        /// above has its own web method.
        /// </summary>
        public override LaCostRecoveryMultiple FetchCostRecoveryMultiple(int[] idList)
        {
            return FetchGenericMultiple<LaCostRecoveryMultiple>("CostRecovery", idList);
        }

        /// <summary>
        /// Follows SaveTimeEntry with the cost-recovery web method and events, but writes no log
        /// entries on success or failure.
        /// </summary>
        public override FirmCodeUniquePair SaveCostRecovery(LaCostRecovery costRecovery)
        {
            string xml = XmlHelper.Serialize(costRecovery);

            int outCodeUnique = 0;
            int outLacSeq = 0;
            int outInvStatusSeq = 0;

            GetLacService(_generalServiceTimeout).WS_TS_SaveCostRecovery(version, "12345", FirmCode,
                                                      costRecovery.Id,
                                                      xml,
                                                      costRecovery.Description, costRecovery.Comments,
                                                      ConnectionId,
                                                      ref _errorDescription, ref _statusNumber,
                                                      ref _statusDescription,
                                                      ref outCodeUnique, ref outLacSeq, ref outInvStatusSeq);

            if (!CallSuccessful)
            {
                OnCostRecoverySaveFailed(costRecovery, _errorDescription, _statusNumber, _statusDescription);
                return new FirmCodeUniquePair();
            }


            var pair = new FirmCodeUniquePair();
            pair.CodeUnique = outCodeUnique;
            pair.LacSeqNumber = outLacSeq;
            pair.InvStatusSeqNumber = outInvStatusSeq;

            OnCostRecoverySaved(costRecovery);

            return pair;
        }

        /// <summary>
        /// Same as SaveCostRecovery except that the connection id comes from the caller instead of
        /// the current logon.
        /// </summary>
        public override FirmCodeUniquePair SaveCostRecoveryForBackup(int iConnectionId, LaCostRecovery costRecovery)
        {
            string xml = XmlHelper.Serialize(costRecovery);

            int outCodeUnique = 0;
            int outLacSeq = 0;
            int outInvStatusSeq = 0;

            GetLacService(_generalServiceTimeout).WS_TS_SaveCostRecovery(version, "12345", FirmCode,
                                                      costRecovery.Id,
                                                      xml,
                                                      costRecovery.Description, costRecovery.Comments,
                                                      iConnectionId,
                                                      ref _errorDescription, ref _statusNumber,
                                                      ref _statusDescription,
                                                      ref outCodeUnique, ref outLacSeq, ref outInvStatusSeq);

            if (!CallSuccessful)
            {
                OnCostRecoverySaveFailed(costRecovery, _errorDescription, _statusNumber, _statusDescription);
                return new FirmCodeUniquePair();
            }


            var pair = new FirmCodeUniquePair();
            pair.CodeUnique = outCodeUnique;
            pair.LacSeqNumber = outLacSeq;
            pair.InvStatusSeqNumber = outInvStatusSeq;

            OnCostRecoverySaved(costRecovery);

            return pair;
        }

        public override LaGenericList FetchPaymentMethodList(int sequenceNumber)
        {
            return FetchGenericList("PaymentMethod", sequenceNumber);
        }

        public override LaPaymentMethodMultiple FetchPaymentMethodMultiple(int[] idList)
        {
            return FetchGenericMultiple<LaPaymentMethodMultiple>("PaymentMethod", idList);
        }

        public override int SaveAutoTimeMapping(LaAutoTimeMapping mapping)
        {
            return 0;
        }

        public override LaAutoTimeMappingMultiple FetchAutoTimeMappingMultiple(int[] idArray)
        {
            string csv = GeneralUtilities.ToCommaDelimitedString(idArray);
            byte[] xml = null;

            return CallSuccessful ? XmlHelper.Deserialize<LaAutoTimeMappingMultiple>(xml) : null;
        }

        public override LaAutoTimeMappingList FetchAutoTimeMappingList(int sequenceNumber)
        {
            byte[] xml = null;

            return CallSuccessful ? XmlHelper.Deserialize<LaAutoTimeMappingList>(xml) : null;
        }

        public override bool FetchLockoutMode()
        {
            try
            {
                // Uses the general timeout and passes no connection or firm arguments.
                int lockout = GetLacService(_generalServiceTimeout).WS_LAC_TestLockout();
                // Only a return of exactly 1 means lockout; 0, 2 or -1 all give false.
                return lockout == 1;
            }
            catch (Exception e)
            {
                LogHelper.LogError("LaDataProvider:FetchLockoutMode - Failed to obtain lockout mode. Use default of false", e);
                // Any failure is logged and reported as no lockout, so callers cannot tell an
                // unreachable server from an unlocked one.
                return false;
            }
        }

        #endregion
    }
}
