/*
 * Three-part version used as the dictionary key for release notes, with equality and hashing both
 * based on its formatted string.
 */
namespace DradeRen.ZALRINEX.RealeaseNote
{
    public class VersionNumber
    {
        int _major;
        int _minor;
        int _release;

        public int Major
        { 
            get { return _major; } 
            set { _major = value; } 
        }
        public int Minor
        { 
            get { return _minor; }
            set { _minor = value; } 
        }
        public int Release
        { 
            get { return _release; }
            set { _release = value; }
        }

        public string GetVersionAsString()
        {
            // Minor is padded to two digits and release to three, so 9, 0, 364 gives "9.00.364".
            return string.Format("{0}.{1:D2}.{2:D3}", _major, _minor, _release);
        }

        public VersionNumber()
        {
            _major = 0;
            _minor = 0;
            _release = 0;
        }

        public VersionNumber(int major, int minor, int release)
        {
            _major = major;
            _minor = minor;
            _release = release;
        }

        public override int GetHashCode()
        {
            return GetVersionAsString().GetHashCode();
        }

        /// <summary>
        /// A null or non-VersionNumber argument makes v null, so the comparison is null against a
        /// string and returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            VersionNumber v = obj as VersionNumber;
            return v?.GetVersionAsString() == this.GetVersionAsString();
        }
    }
}
