using System.Text;
using System.Runtime.InteropServices;

namespace DomeControl
{
    /// <summary>
    /// Reads and writes single keys in an INI file through the Windows profile API.
    /// </summary>
    public class IniFile
    {
        #region - Private -

        private string _path;

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #endregion

        #region - Constructor -

        public IniFile(string path)
        {
            _path = path;
        }

        #endregion

        #region - Access -

        /// <summary>
        /// Select Section
        /// </summary>
        /// <param name="Section"></param>
        /// <returns></returns>
        public Section this[string Section]
        {
            get
            {
                // Each access creates a lightweight Section object; nothing is cached.
                return new Section(Section, this);
            }
        }

        #endregion

        #region - Functions -

        /// <summary>
        /// Write Data to the INI File
        /// </summary>
        /// <param name="Section"> Section Name </param>
        /// <param name="Key"> Key Name </param>
        /// <param name="Value"> Value Name </param>
        protected void IniWriteValue(string Section, string Key, string Value)
        {
            // Keys are written straight to the file, one call per key.
            WritePrivateProfileString(Section, Key, Value, this._path);
        }

        /// <summary>
        /// Read Data Value From the Ini File
        /// </summary>
        /// <param name="Section"> Section Name </param>
        /// <param name="Key"> Key Name </param>
        /// <returns> Value </returns>
        protected string IniReadValue(string Section, string Key)
        {
            // Values are capped at the 255-character buffer, so anything longer comes back cut
            // off.
            StringBuilder temp = new StringBuilder(255);
            // A missing key or missing file returns the empty default, so callers get
            // string.Empty, never null.
            GetPrivateProfileString(Section, Key, string.Empty, temp, 255, this._path);
            return temp.ToString();
        }

        #endregion

        #region - Internal Class -

        /// <summary>
        /// Section handling
        /// </summary>
        public class Section
        {
            #region - Private -

            private string _name;
            private IniFile _file;

            #endregion

            #region - Constructor -

            /// <summary>
            /// Init Section
            /// </summary>
            /// <param name="name"></param>
            /// <param name="file"></param>
            public Section(string name, IniFile file)
            {
                this._name = name;
                this._file = file;
            }

            #endregion

            #region - Access -

            /// <summary>
            /// Accessing Value in section with key
            /// </summary>
            /// <param name="Key"></param>
            /// <returns></returns>
            public string this[string Key]
            {
                get
                {
                    return this._file.IniReadValue(this._name, Key);
                }
                set
                {
                    // The key is read first so that an unchanged value causes no file write.
                    string tmp = this[Key];
                    if (value != tmp)
                    {
                        this._file.IniWriteValue(this._name, Key, value);
                    }
                }
            }

            #endregion
        }

        #endregion
    }
}
