using System.Resources;

namespace Leap.Timesheet.Common
{
    /// <summary>
    /// Reads named strings from a resources file of T's assembly.
    /// </summary>
    public class ResourceHelper<T>
    {
        private readonly ResourceManager _resourceManager;

        public ResourceHelper(string baseName)
        {
            _resourceManager = new ResourceManager(baseName, typeof(T).Assembly);
        }

        public string FetchResource(string name)
        {
            return _resourceManager.GetString(name);
        }
    }
}
