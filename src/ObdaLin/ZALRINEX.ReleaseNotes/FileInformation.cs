/*
 * Header record for a release note file, holding a text key and the highest version the file
 * contains. ReleaseNoteFile fills in both through the internal setters just before saving. The
 * public accessors put empty values in place of null, while the internal setters store whatever
 * they are given.
 */
namespace DradeRen.ZALRINEX.RealeaseNote
{
    public class FileInformation
    {
        string _key;
        VersionNumber _lastReleaseNote;

        public string Key
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_key))
                    return "";
                else
                    return _key;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    _key = "";
                else
                    _key = value;
            }
        }

        public VersionNumber LastReleaseNote
        {
            get
            {
                // A missing version yields a fresh 0.00.000 instance that is not stored, so
                // changes made to the returned object are not kept.
                if (_lastReleaseNote == null)
                    return new VersionNumber();
                else
                    return _lastReleaseNote;
            }
            set
            {
                if (value == null)
                    _lastReleaseNote = new VersionNumber();
                else
                    _lastReleaseNote = value;
            }
        }

        public FileInformation()
        {
            _key = "";
            _lastReleaseNote = new VersionNumber();
        }

        public FileInformation(string key, VersionNumber version )
        {
            _key = key;
            _lastReleaseNote = version;
        }

        internal void SetKey(string key)
        {
            _key = key;
        }

        internal void SetLastReleaseNote(VersionNumber versionNumber)
        {
            _lastReleaseNote = versionNumber;
        }
    }
}
