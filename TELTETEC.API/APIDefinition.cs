/*
 * Holds a model definition as seven collections and answers lookups into it. Each collection
 * setter stores the sequence and immediately builds a dictionary from it with ToDictionary, keyed
 * by Guid or, for cultures, by LCID, and the Get methods read only those dictionaries. A
 * collection must therefore be assigned before its Get method is used, and reassigning a
 * collection replaces its lookup as a whole. The dictionaries are built in one pass, so they are
 * snapshots: if a lazily evaluated query is assigned, the getter re-runs it on each enumeration
 * while the lookup keeps the first results.
 */
using System.Linq;

namespace TELTETEC.API {

    /// <summary>
    /// Deffinition class for model
    /// </summary>
    public class APIDefinition {

		/// <summary>
		/// Lookup tables filled only by the matching setter; until that setter runs a table is null
		/// and its Get method throws NullReferenceException.
		/// </summary>
		private System.Collections.Generic.Dictionary<System.Guid, APIContentClassInfo> _contentClassesByGuid;
        private System.Collections.Generic.Dictionary<System.Guid, APIPropertyInfo> _propertiesByGuid;
        private System.Collections.Generic.Dictionary<System.Guid, APIPropertyTypeInfo> _propertyTypesByGuid;
        private System.Collections.Generic.Dictionary<int, APICultureInfo> _culturesByLcid;
        private System.Collections.Generic.Dictionary<System.Guid, APIPropertyGroupInfo> _propertyGroupsByGuid;
        private System.Collections.Generic.Dictionary<System.Guid, APIEnumerationInfo> _enumerationsByGuid;
        private System.Collections.Generic.Dictionary<System.Guid, APIEnumerationValueInfo> _enumerationValuesByGuid;

        private System.Collections.Generic.IEnumerable<APIContentClassInfo> _contentClasses;
        public System.Collections.Generic.IEnumerable<APIContentClassInfo> ContentClasses
        {
            get
            {
                return _contentClasses;
            }
            set
            {
                _contentClasses = value;
                // ToDictionary throws ArgumentException if two classes share a Guid and
                // ArgumentNullException for a null value; every setter below behaves the same way.
                _contentClassesByGuid = _contentClasses.ToDictionary(c => c.Guid, c => c);
            }
        }
        private System.Collections.Generic.IEnumerable<APIPropertyInfo> _properties;
        public System.Collections.Generic.IEnumerable<APIPropertyInfo> Properties
        {
            get
            {
                return _properties;
            }
            set
            {
                _properties = value;
                _propertiesByGuid = _properties.ToDictionary(c => c.Guid, c => c);
            }
        }
        private System.Collections.Generic.IEnumerable<APIPropertyTypeInfo> _propertyTypes;
        public System.Collections.Generic.IEnumerable<APIPropertyTypeInfo> PropertyTypes
        {
            get
            {
                return _propertyTypes;
            }
            set
            {
                _propertyTypes = value;
                _propertyTypesByGuid = _propertyTypes.ToDictionary(c => c.Guid, c => c);
            }
        }
        private System.Collections.Generic.IEnumerable<APICultureInfo> _cultures;
        public System.Collections.Generic.IEnumerable<APICultureInfo> Cultures
        {
            get
            {
                return _cultures;
            }
            set
            {
                _cultures = value;
                // Cultures are keyed by LCID rather than Guid, so two entries with the same LCID
                // fail here.
                _culturesByLcid = _cultures.ToDictionary(c => c.LCID, c => c);
            }
        }
        private System.Collections.Generic.IEnumerable<APIPropertyGroupInfo> _propertyGroups;
        public System.Collections.Generic.IEnumerable<APIPropertyGroupInfo> PropertyGroups
        {
            get
            {
                return _propertyGroups;
            }
            set
            {
                _propertyGroups = value;
                _propertyGroupsByGuid = _propertyGroups.ToDictionary(c => c.Guid, c => c);
            }
        }
        private System.Collections.Generic.IEnumerable<APIEnumerationInfo> _enumerations;
        public System.Collections.Generic.IEnumerable<APIEnumerationInfo> Enumerations
        {
            get
            {
                return _enumerations;
            }
            set
            {
                _enumerations = value;
                _enumerationsByGuid = _enumerations.ToDictionary(c => c.Guid, c => c);
            }
        }
        private System.Collections.Generic.IEnumerable<APIEnumerationValueInfo> _enumerationValues;
        public System.Collections.Generic.IEnumerable<APIEnumerationValueInfo> EnumerationValues
        {
            get
            {
                return _enumerationValues;
            }
            set
            {
                _enumerationValues = value;
                _enumerationValuesByGuid = _enumerationValues.ToDictionary(c => c.Guid, c => c);
            }
        }

        public int NativeBuild;
        public int LocalBuild;

        // get one classinfo

        public APIContentClassInfo GetContentClass(System.Guid guid) {
            // The indexer throws KeyNotFoundException for an unknown Guid instead of returning
            // null, so a missing entry surfaces as an exception; the other Get methods behave the
            // same way.
            return _contentClassesByGuid[guid];
        }
        /// <summary>
        /// Gets property info of a property
        /// </summary>
        /// <param name="guid">Property guid</param>
        public APIPropertyInfo GetProperty(System.Guid guid) {
            return _propertiesByGuid[guid];
        }

        /// <summary>
        /// Gets property type info of a property
        /// </summary>
        /// <param name="guid">Property type guid</param>
        public APIPropertyTypeInfo GetPropertyType(System.Guid guid) {
            return _propertyTypesByGuid[guid];
        }

        public APICultureInfo GetCulture(int lcid) {
            // Looks up by the integer LCID, e.g. GetCulture(1033) returns the entry whose LCID
            // field is 1033 or throws KeyNotFoundException.
            return _culturesByLcid[lcid];
        }

        /// <summary>
        /// Gets property group info of a property group
        /// </summary>
        /// <param name="guid">Property Group guid</param>
        public APIPropertyGroupInfo GetPropertyGroup(System.Guid guid) {
            return _propertyGroupsByGuid[guid];
        }
    }
}
