/*
 * Root object saved and loaded by DataContractSerializer, holding a header, release texts keyed by
 * version and a licence agreement text. The header key is an MD5 digest over the caller's key
 * string, the header's last version, the licence text and every note. Before saving, the last
 * version must therefore be set first, and the key computed after it once all content is final. On
 * load, the stored key is compared with a freshly computed one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DradeRen.ZALRINEX.RealeaseNote
{
    [System.Runtime.Serialization.DataContractAttribute(Name = "ReleaseNoteFile")]
    public class ReleaseNoteFile
    {
        FileInformation _header;
        /// <summary>
        /// Keys compare by their formatted version string, so two separate VersionNumber objects
        /// with the same numbers address the same entry.
        /// </summary>
        Dictionary<VersionNumber, TextInLanguage> _dicoReleaseNotes;
        TextInLanguage _fiducLicenceAgreement;

        public ReleaseNoteFile()
        {
            _header = new FileInformation();
            _dicoReleaseNotes = new Dictionary<VersionNumber, TextInLanguage>();
            _fiducLicenceAgreement = new TextInLanguage();
        }

        [System.Runtime.Serialization.DataMember(Name = "Header", Order = 1)]
        public FileInformation Header
        {
            get
            {
                // The serializer does not run a data contract type's constructor, so fields can
                // still be null after loading; the getters guard against that.
                if (_header == null)
                    return new FileInformation();
                else
                    return _header;
            }
            set
            {
                if (value == null)
                    _header = new FileInformation();
                else
                    _header = value;
            }
        }

        /// <summary>
        /// Not a data member, so it is never written to the file; the getter builds a new list on
        /// each call, in dictionary enumeration order.
        /// </summary>
        public List<ReleaseNote> ListReleaseNotes
        {
            get
            {
                List<ReleaseNote> list = new List<ReleaseNote>();

                if (_dicoReleaseNotes == null)
                    return list;

                foreach (var item in _dicoReleaseNotes)
                {
                    list.Add(new ReleaseNote(item.Key, item.Value));
                }

                return list;
            }
            set
            {
                if (value == null)
                    _dicoReleaseNotes = new Dictionary<VersionNumber, TextInLanguage>();
                else
                {
                    _dicoReleaseNotes = new Dictionary<VersionNumber, TextInLanguage>();

                    // Duplicate versions in the input do not throw; the last one in list order
                    // wins.
                    foreach (var item in value)
                    {
                        if (!_dicoReleaseNotes.ContainsKey(item.Version))
                            _dicoReleaseNotes.Add(item.Version, item.Description);
                        else
                            _dicoReleaseNotes[item.Version] = item.Description;
                    }
                }
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "FiducLicenceAgreement", Order = 3)]
        public TextInLanguage FiducLicenceAgreement
        {
            get
            {
                if (_fiducLicenceAgreement == null)
                    return new TextInLanguage();
                else
                    return _fiducLicenceAgreement;
            }
            set
            {
                if (value == null)
                    _fiducLicenceAgreement = new TextInLanguage();
                else
                    _fiducLicenceAgreement = value;
            }
        }

        [System.Runtime.Serialization.DataMember(Name = "ReleaseNotes", Order = 2)]
        public Dictionary<VersionNumber, TextInLanguage> ReleaseNotes
        {
            get
            {
                return _dicoReleaseNotes;
            }
            set
            {
                _dicoReleaseNotes = value;
            }
        }
        
        internal string CreateKey(string key)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            string chaine = key;
            // Header.LastReleaseNote is part of the digest, so SetLastReleaseNote must run before
            // SetKey or the stored key will not match on load.
            chaine += Header.LastReleaseNote.GetVersionAsString();
            chaine += FiducLicenceAgreement.GetValuesAsString();

            // Notes are hashed in dictionary enumeration order, so the same content in a different
            // order can produce a different key.
            foreach (var item in ListReleaseNotes)
            {
                chaine += item.Version.GetVersionAsString();
                chaine += item.Description.GetValuesAsString();
            }

            chaine += key;

            byte[] tableauBinaire = Encoding.UTF8.GetBytes(chaine);
            byte[] hachage = md5.ComputeHash(tableauBinaire);

            StringBuilder sb = new StringBuilder();

            // Each byte becomes two uppercase hex digits, giving a 32-character string for the
            // 16-byte MD5 digest.
            for (int i = 0; i < hachage.Length; i++)
            {
                sb.Append(hachage[i].ToString("X2"));
            }

            return sb.ToString();
        }

        internal void SetKey(string key)
        {
            Header.SetKey(CreateKey(key));
        }

        internal void SetLastReleaseNote()
        {
            VersionNumber version = new VersionNumber();
            foreach (var item in ListReleaseNotes)
            {
                // Compares major, then minor, then release; for example, 9.1.2 beats 9.0.364 at
                // the minor step. Starting from 0.0.0 means an empty file records 0.00.000, and on
                // ties the first note seen is kept.
                if (item.Version.Major > version.Major)
                    version = item.Version;
                else if (item.Version.Major == version.Major)
                {
                    if (item.Version.Minor > version.Minor)
                        version = item.Version;
                    else if (item.Version.Minor == version.Minor)
                    {
                        if (item.Version.Release > version.Release)
                            version = item.Version;
                    }
                }
            }

            Header.SetLastReleaseNote(version);
        }
    }
}
