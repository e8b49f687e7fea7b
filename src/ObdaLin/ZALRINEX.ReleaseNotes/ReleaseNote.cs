/*
 * Pairs a version with its French, Dutch and English texts; ReleaseNoteFile builds these on the
 * fly from its dictionary entries rather than storing them.
 */
using System;

namespace DradeRen.ZALRINEX.RealeaseNote
{
    public class ReleaseNote
    {
        VersionNumber _version;
        TextInLanguage _description;

        public VersionNumber Version
        {
            get
            {
                // Null reads as version 0.00.000, the same value the parameterless constructor
                // sets.
                if (_version == null)
                    return new VersionNumber();
                else
                    return _version;
            }
            set
            {
                if (value == null)
                    _version = new VersionNumber();
                else
                    _version = value;
            }
        }

        public TextInLanguage Description
        {
            get
            {
                if (_description == null)
                    return new TextInLanguage();
                else
                    return _description;
            }
            set
            {
                if (value == null)
                    _description = new TextInLanguage();
                else
                    _description = value;
            }
        }

        public ReleaseNote()
        {
            _version = new VersionNumber();
            _description = new TextInLanguage();
        }

        public ReleaseNote(int major, int minor, int release, DataInLanguage fr, DataInLanguage nl, DataInLanguage en)
        {
            _version = new VersionNumber(major, minor, release);
            _description = new TextInLanguage(fr, nl, en);
        }

        /// <summary>
        /// Both arguments are stored by reference without null checks. When ReleaseNoteFile builds
        /// a note this way, the description is the same TextInLanguage instance held in its
        /// dictionary, so edits made through it change the file's data.
        /// </summary>
        public ReleaseNote(VersionNumber version, TextInLanguage data)
        {
            _version = version;
            _description = data;
        }

        public ReleaseNote(VersionNumber version, DataInLanguage fr, DataInLanguage nl, DataInLanguage en)
        {
            _version = version;
            _description = new TextInLanguage(fr, nl, en);
        }

        /// <summary>
        /// Works on the field, not the property, so the description must be non-null here; the
        /// three values replace the existing ones in place.
        /// </summary>
        public void UpdateDescription(DataInLanguage fr, DataInLanguage nl, DataInLanguage en)
        {
            _description.Update(fr, nl, en);
        }
    }
}
