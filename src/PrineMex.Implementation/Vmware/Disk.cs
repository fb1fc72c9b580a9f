/*
 * Holds one disk's name, URL and space figures as plain properties; the space values stay strings
 * as set, with no parsing or unit conversion here.
 */
namespace PrineMex.Vmware {
    public class Disk {
        private string _name;
        private string _url;
        private string _totalSpace;
        private string _freeSpace;

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public string URL {
            get { return _url; }
            set { _url = value; }
        }

        public string TotalSpace {
            get { return _totalSpace; }
            set { _totalSpace = value; }
        }

        public string FreeSpace {
            get { return _freeSpace; }
            set { _freeSpace = value; }
        }
    }
}
