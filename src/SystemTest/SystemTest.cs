using System;
using System.Collections.Generic;

namespace Leap.Timesheet.SystemTest
{
    public class SystemTestHelper
    {
        public static string LACServerIP { get; set; }
        public List<SystemTest> ListOfTest { get { throw new NotImplementedException("gaps.md section F"); } }
    }

    public class SystemTest
    {
        public Action<SystemTest> NotifyCompletion { get; set; }
        public int TestId { get { throw new NotImplementedException("gaps.md section F"); } }
        public string TestDescription { get { throw new NotImplementedException("gaps.md section F"); } }
        public DateTime TestStartTime { get { throw new NotImplementedException("gaps.md section F"); } }
        public DateTime TestStopTime { get { throw new NotImplementedException("gaps.md section F"); } }
        public bool TestResult { get { throw new NotImplementedException("gaps.md section F"); } }
        public string ErrorMessage { get { throw new NotImplementedException("gaps.md section F"); } }
        public void Start() { throw new NotImplementedException("gaps.md section F"); }
    }
}
