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

    public class SequenceNumbers
    {
    }

    public class ResponseMessage
    {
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
