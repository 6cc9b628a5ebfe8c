/*
 * Holds one file entry of the update manifest: display name, relative install path, download URL,
 * and the remote and local version strings.
 */
namespace CYTAVIO.Network
{
    public class UpdateFile
    {
        private string _filename;

        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }
        private string _filepath;

        public string FilePath
        {
            get { return _filepath; }
            set { _filepath = value; }
        }
        private string _fileUrl;

        public string FileUrl
        {
            get { return _fileUrl; }
            set { _fileUrl = value; }
        }
        private string _localVersion;

        public string LocalVersion
        {
            get { return _localVersion; }
            set { _localVersion = value; }
        }
        private string _newVersion;

        public string NewVersion
        {
            get { return _newVersion; }
            set { _newVersion = value; }
        }
        /// <summary>
        /// Compares the version strings for exact inequality rather than order, so 1.0 against
        /// 1.0.0, or an older remote version, also counts as needing an update.
        /// </summary>
        public bool NeedUpdate
        {
            get
            {
               
                return NewVersion != LocalVersion;

            }

        }
        private bool isUpdated = false;

        public bool IsUpdated
        {
            get { return isUpdated; }
            set { isUpdated = value; }
        }

    }
   
    
}
