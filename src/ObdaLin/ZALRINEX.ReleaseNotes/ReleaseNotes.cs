using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeRen.ZALRINEX.RealeaseNote
{
    /// <summary>
    /// Holds one ReleaseNoteFile. While no file is loaded or created, queries return empty objects,
    /// 0 or false, and edits are refused.
    /// </summary>
    public class ReleaseNotes
    {
        #region Private Vars

        ReleaseNoteFile _myReleaseNoteFile;

        bool _releaseFileLoaded;
        /// <summary>
        /// Filled only by a successful load. NewReleaseNote and later additions do not refresh it.
        /// </summary>
        List<string> _releaseVersions = new List<string>();

        #endregion

        #region Public Properties

        /// <summary>
        /// Return true if a release note file is loaded
        /// </summary>
        public bool IsReleaseFileLoaded
        {
            get
            {
                return _releaseFileLoaded;
            }
        }

        #endregion

        public int NbrOfReleaseNote()
        {
            if (_releaseFileLoaded == false)
                return 0;
            // Null when the loaded XML had no ReleaseNotes element.
            if (_myReleaseNoteFile.ReleaseNotes == null)
                return 0;

            return (_myReleaseNoteFile.ReleaseNotes.Keys.Count);
        }

        public List<string> GetReleaseNoteVersions()
        {
            List<string> versions = new List<string>();

            if (_releaseFileLoaded == false)
                return versions;

            // Strings use VersionNumber's padded form, e.g. 9.0.364 gives "9.00.364".
            foreach (var item in _myReleaseNoteFile.ReleaseNotes.Keys)
            {
                versions.Add(item.GetVersionAsString());
            }

            return versions;
        }

        /// <summary>
        /// Index is 1-based over the list cached at load: 1 gives the first entry and Count the
        /// last. 0, negatives and anything above Count give "".
        /// </summary>
        public string GetReleaseNoteVersionItem(int index)
        {
            if (index > _releaseVersions.Count() || index < 1)
                return "";

            return _releaseVersions[index-1];
        }

        #region Create new ReleaseNoteFile object
        /// <summary>
        /// Create new ReleaseNoteFile object
        /// </summary>
        public void NewReleaseNote()
        {
            // Counts as loaded without a key check, so notes can be added to a blank file before
            // its first save.
            _myReleaseNoteFile = new ReleaseNoteFile();
            _releaseFileLoaded = true;
        }
        #endregion

        #region Load ReleaseNoteFile object from file
        /// <summary>
        /// Load and deserialize ReleaseNoteFile object from file
        /// </summary>
        /// <param name="FilePath">file path</param>
        /// <param name="key">key used to check the file</param>
        /// <returns>true if file load</returns>
        public bool LoadReleaseNoteFile(string FilePath, string key)
        {
            // Reset first so every early return leaves an empty, unloaded file.
            _releaseFileLoaded = false;
            _myReleaseNoteFile = new ReleaseNoteFile();

            if (string.IsNullOrWhiteSpace(FilePath))
                return false;

            if (System.IO.File.Exists(FilePath) == false)
                return false;

            try
            {
                System.IO.FileStream reader = new System.IO.FileStream(FilePath, System.IO.FileMode.Open);
                // Default reader quotas apply. A document exceeding them throws and is handled
                // like any other read failure.
                System.Xml.XmlDictionaryReader xmlReader = System.Xml.XmlDictionaryReader.CreateTextReader(reader, new System.Xml.XmlDictionaryReaderQuotas());
                System.Runtime.Serialization.DataContractSerializer contractSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(ReleaseNoteFile));

                _myReleaseNoteFile = (ReleaseNoteFile)contractSerializer.ReadObject(xmlReader, true);
                reader.Close();

                // Must be set before the check, because CheckFileValidity returns false while
                // nothing is loaded.
                _releaseFileLoaded = true;
                if (CheckFileValidity(key) == false)
                {
                    _releaseFileLoaded = false;
                    _myReleaseNoteFile = new ReleaseNoteFile();
                    return false;
                }

                _releaseFileLoaded = true;
                _releaseVersions = GetReleaseNoteVersions();
                return true;
            }
            catch (Exception)
            {
                // Any failure, from file access to malformed or unexpected XML, ends as not loaded
                // with an empty file.
                _releaseFileLoaded = false;
                _myReleaseNoteFile = new ReleaseNoteFile();
                return false;
            }
        }
        #endregion

        #region

        /// <summary>
        /// return file header information (Key and last version release note)
        /// </summary>
        public FileInformation GetFileHeader()
        {
            if (_releaseFileLoaded == false)
                return new FileInformation();

            return _myReleaseNoteFile.Header;
        }
        #endregion

        #region check file validity (Key + last version re;ease note + replease note + fiduc licence agreement)
        /// <summary>
        /// check that the key stored in the file header matches the key computed from the file content
        /// </summary>
        /// <param name="key">key used to compute the file key</param>
        /// <returns>true if the file is valid</returns>
        public bool CheckFileValidity(string key)
        {
            if (_releaseFileLoaded == false)
                return false;

            // Recomputes the key from the current content with the given key string. A different
            // key, or any change to versions, texts or licence since the last save, gives a
            // mismatch. Case is ignored.
            return _myReleaseNoteFile.Header.Key.ToLower() == _myReleaseNoteFile.CreateKey(key).ToLower();
        }
        #endregion

        #region ReleaseNote exist
        /// <summary>
        /// check is ReleaseNote is avalaible
        /// </summary>
        /// <param name="VersionNumber">Key to check</param>
        /// <returns>true if Key exists</returns>
        public bool ReleaseNoteExist(string VersionNumber)
        {
            if (_releaseFileLoaded == false)
                return false;
            // Unparsable text maps to 0.0.0, which matches a stored 0.0.0 note if there is one.
            VersionNumber version = FindVersionFromString(VersionNumber);
            if (_myReleaseNoteFile.ReleaseNotes.ContainsKey(version))
                return true;

            return false;
        }
        #endregion

        #region Get ReleaseNote
        /// <summary>
        /// Get ReleaseNote
        /// </summary>
        /// <param name="VersionNumber">Key name</param>
        /// <returns>ReleaseNote object or an empty ReleaseNote</returns>
        public ReleaseNote GetReleaseNote(string VersionNumber)
        {
            if (_releaseFileLoaded == false)
                return new ReleaseNote();

            VersionNumber version = FindVersionFromString(VersionNumber);
            if (_myReleaseNoteFile.ReleaseNotes.ContainsKey(version))
                return new ReleaseNote(version, _myReleaseNoteFile.ReleaseNotes[version]);
            return new ReleaseNote();
        }

        /// <summary>
        /// get release detail in selected language
        /// </summary>
        /// <param name="VersionNumber">releasede version</param>
        /// <param name="lang">language in f,e or n</param>
        /// <returns>if exists, return the string Description and Link</returns>
        public DataInLanguage GetReleaseNoteInLanguage(string VersionNumber, string lang)
        {
            if (_releaseFileLoaded == false)
                return new DataInLanguage();

            VersionNumber version = FindVersionFromString(VersionNumber);
            if (_myReleaseNoteFile.ReleaseNotes.ContainsKey(version))
            {
                // Returns the stored object, not a copy, so edits to it change the loaded note.
                return _myReleaseNoteFile.ReleaseNotes[version].GetLanguage(lang);
            }
            return new DataInLanguage();
        }
        #endregion

        #region Get Fiduc Licence Agreement

        /// <summary>
        /// get actual fiduc licence agreement in selected language
        /// </summary>
        /// <param name="lang">language in f,e or n</param>
        /// <returns>if exists, return the string Description and Link</returns>
        public DataInLanguage GetFiducLicenceAgreementInLanguage(string lang)
        {
            if (_releaseFileLoaded == false)
                return new DataInLanguage();

            return _myReleaseNoteFile.FiducLicenceAgreement.GetLanguage(lang);
        }

        /// <summary>
        /// get actual fiduc licence agreement in all languages
        /// </summary>
        /// <returns></returns>
        public TextInLanguage GetFiducLicenceAgreement()
        {
            if (_releaseFileLoaded == false)
                return new TextInLanguage();

            return _myReleaseNoteFile.FiducLicenceAgreement; 
        }

        #endregion

        #region Find Version from string
        /// Find Version class from a string ex: 9.0.364
        /// <param name="Version">string version</param>
        /// <returns>Version class</returns>
        public VersionNumber FindVersionFromString(string Version)
        {
            VersionNumber v = new VersionNumber();
            int iMajor = 0;
            int iMinor = 0;
            int iRel = 0;

            if (string.IsNullOrWhiteSpace(Version))
                return v;

            string[] parts = Version.Split('.');

            if (parts.Count() >= 3)
            {
                if (int.TryParse(parts[2], out iRel) == false)
                    iRel = 0;
            }
            if (parts.Count() >= 2)
            {
                if (int.TryParse(parts[1], out iMinor) == false)
                    iMinor = 0;
            }
            if (int.TryParse(parts[0], out iMajor) == false)
                iMajor = 0;
            

            return new VersionNumber(iMajor, iMinor, iRel);
        }
        #endregion

        #region Add ReleaseNote
        /// <summary>
        /// Add a new ReleaseNote to the object
        /// </summary>
        /// <param name="Version">Key name</param>
        /// <param name="Fr">french text</param>
        /// <param name="Nl">dutch text</param>
        /// <param name="En">english text</param>
        /// <returns>true if added</returns>
        public bool AddReleaseNote(string Version, DataInLanguage Fr, DataInLanguage Nl, DataInLanguage En)
        {
            if (_releaseFileLoaded == false)
                return false;
            // Add and Update call each other for the opposite case. Each tests existence first, so
            // at most one hop happens. Also returns true when an existing note is replaced.
            if (ReleaseNoteExist(Version) == false)
            {
                VersionNumber versionNumber = FindVersionFromString(Version);

                _myReleaseNoteFile.ReleaseNotes.Add(versionNumber, new TextInLanguage(Fr, Nl, En));
                return true;
            }
            else
                return UpdateReleaseNote(Version, Fr, Nl, En);
        }

        /// <summary>
        /// Add a new ReleaseNote to the object
        /// </summary>
        /// <param name="Version">Key name</param>
        /// <param name="data">text in all languages</param>
        /// <returns>true if added</returns>
        public bool AddReleaseNote(string Version, TextInLanguage data)
        {
            if (_releaseFileLoaded == false)
                return false;
            if (ReleaseNoteExist(Version) == false)
            {
                VersionNumber versionNumber = FindVersionFromString(Version);
                _myReleaseNoteFile.ReleaseNotes.Add(versionNumber, data);
                return true;
            }
            else
                return UpdateReleaseNote(Version, data);
        }
        #endregion

        #region Modify ReleaseNote
        /// <summary>
        /// Modify a ReleaseNote
        /// </summary>
        /// <param name="Version">Key name</param>
        /// <param name="Fr">french text</param>
        /// <param name="Nl">dutch text</param>
        /// <param name="En">english text</param>
        /// <returns>true if changed</returns>
        public bool UpdateReleaseNote(string Version, DataInLanguage Fr, DataInLanguage Nl, DataInLanguage En)
        {
            if (_releaseFileLoaded == false)
                return false;
            // A missing version is passed to Add, which does not call back here because the note
            // does not exist yet.
            if (ReleaseNoteExist(Version) == false)
                return AddReleaseNote(Version, Fr, Nl, En);

            VersionNumber v = FindVersionFromString(Version);
            _myReleaseNoteFile.ReleaseNotes[v] = new TextInLanguage(Fr, Nl, En);

            return true;
        }

        /// <summary>
        /// Modify a ReleaseNote
        /// </summary>
        /// <param name="Version">Key name</param>
        /// <param name="data">text in all languages</param>
        /// <returns>true if changed</returns>
        public bool UpdateReleaseNote(string Version, TextInLanguage data)
        {
            if (_releaseFileLoaded == false)
                return false;
            if (ReleaseNoteExist(Version) == false)
                return AddReleaseNote(Version, data);

            VersionNumber v = FindVersionFromString(Version);
            _myReleaseNoteFile.ReleaseNotes[v] = data;

            return true;
        }
        #endregion

        #region SetFiducLicenceAgreement
        /// <summary>
        /// Update FiducLicenceAgreement
        /// </summary>
        /// <param name="Fr">french text</param>
        /// <param name="Nl">dutch text</param>
        /// <param name="En">english text</param>
        /// <returns>true if changed</returns>
        public bool SetFiducLicenceAgreement(DataInLanguage Fr, DataInLanguage Nl, DataInLanguage En)
        {
            if (_releaseFileLoaded == false)
                return false;

            // A null text goes through the property setter and is stored as an empty text.
            _myReleaseNoteFile.FiducLicenceAgreement = new TextInLanguage(Fr, Nl, En); ;

            return true;
        }

        /// <summary>
        /// Update FiducLicenceAgreement
        /// </summary>
        /// <param name="data">text in all languages</param>
        /// <returns>true if changed</returns>
        public bool SetFiducLicenceAgreement(TextInLanguage data)
        {
            if (_releaseFileLoaded == false)
                return false;
            // A null argument is stored as an empty text by the property setter.
            _myReleaseNoteFile.FiducLicenceAgreement = data;

            return true;
        }
        #endregion

        #region Save
        /// <summary>
        /// Save loaded ReleaseNoteFile object to file
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <param name="replace">replace if exists</param>
        /// <returns></returns>
        public bool SaveReleaseNotesFile(string key, string filePath, bool replace)
        {
            // With replace false, an existing file is left untouched and false is returned.
            if (System.IO.File.Exists(filePath))
            {
                if (replace == false)
                    return false;
                else
                {
                    try
                    {
                        System.IO.File.Delete(filePath);
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            // Must run before SetKey, because the last version is part of the hashed content.
            // Swapping them could store a key computed from a stale version, which the next load
            // rejects. The key string here must match the one later given to LoadReleaseNoteFile.
            _myReleaseNoteFile.SetLastReleaseNote();
            _myReleaseNoteFile.SetKey(key);

            try
            {
                System.IO.FileStream objStream = System.IO.File.Create(filePath);

                System.Runtime.Serialization.DataContractSerializer contractSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(ReleaseNoteFile));
                contractSerializer.WriteObject(objStream, _myReleaseNoteFile);
                objStream.Close();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion 
    }
}
