namespace Leap.Timesheet.ObjectModel.DataObjects.Server
{
    /// <summary>
    /// Who calls the portable timesheet server: the firm and its user name and password.
    /// </summary>
    public class Authentication
    {
        public int FirmCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// The highest sequence numbers the server holds, per kind of record.
    /// </summary>
    public class SequenceNumbers
    {
        public int Client { get; set; }
        public int Matter { get; set; }
        public int Staff { get; set; }
        public int TimeEntry { get; set; }
        public int CostRecovery { get; set; }
    }

    /// <summary>
    /// The server's answer to a save: whether every record was stored, why not, and the ids the
    /// stored records have on the server, in the order sent.
    /// </summary>
    public class ResponseMessage
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public int[] Ids { get; set; }
    }

    /// <summary>
    /// The firm as the portable timesheet server describes it, kept in the local database.
    /// </summary>
    public class Firm : IPrimaryKey
    {
        public int Id { get; set; }
        public int FirmCode { get; set; }
        public bool IsLockOut { get; set; }
        public bool IsResynch { get; set; }

        public void Save()
        {
            Application.Instance.DataProvider.Save(this);
        }
    }
}
