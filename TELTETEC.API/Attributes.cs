/*
 * Two attributes that each carry one Guid, given as a string and parsed with Guid.Parse in the
 * constructor; a malformed string throws FormatException when the attribute is instantiated, and
 * the value is then exposed read-only.
 */
using System;

namespace TELTETEC.API {
    public class ClassGuid : System.Attribute {
        public ClassGuid(string guid) {
            _guid = Guid.Parse(guid);
        }
        private Guid _guid;
        public System.Guid Guid {
            get {
                return _guid;
            }
        }
    }

    public class PropertyGuid : System.Attribute {
        public PropertyGuid(string guid) {
            _guid = Guid.Parse(guid);
        }
        private Guid _guid;
        public System.Guid Guid {
            get {
                return _guid;
            }
        }
    }
}
