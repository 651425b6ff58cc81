// Plain stand-in for the host workstation framework: opened files.
namespace Micaps.BaseView
{
    /// <summary>
    /// A file the user opened in the workstation.
    /// </summary>
    public class OpenedFile
    {
        private string fileName;

        public OpenedFile(string fileName)
        {
            this.fileName = fileName;
        }

        public string FileName
        {
            get { return fileName; }
        }
    }
}
