/*
 * Static registry and entry point for the runtime. Types marked with the ClassGuid attribute are
 * recorded by their guid, either one at a time or by scanning a whole assembly, and are later
 * resolved back to Type objects. GetContentBaseTypes finds the one registered type named
 * ContentBase and returns every registered type assignable to it. Initialize must be called with a
 * provider before Engine or License is read, because both forward to that provider.
 */
using System;
using System.Collections.Generic;
using TELTETEC.API.Tasks;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

namespace TELTETEC.API
{
    public static class Runtime
    {
        static Dictionary<Guid, Type> _contentTypesByGuid = new Dictionary<Guid, Type>();

        static IRuntimeProvider _provider;

        public static void Register<T>()
        {
            RegisterContentAssembly(typeof(T).Assembly);
        }

        public static void RegisterContentAssembly(Assembly assembly)
        {
            Type classGuidType = typeof(ClassGuid);

            var contentTypes =
                (from t in assembly.GetTypes() where t.GetCustomAttributes(classGuidType, true).Length != 0 select t).ToArray();

            foreach (var type in contentTypes)
                RegisterContentType(type);

        }

        public static void RegisterContentType(Type type)
        {
            ClassGuid g = Attribute.GetCustomAttribute(type, typeof(ClassGuid)) as ClassGuid;

            // Dictionary.Add throws on a guid that is already registered, so registering a type
            // twice or scanning an assembly twice fails; a type without the attribute leaves g
            // null and throws here.
            _contentTypesByGuid.Add(g.Guid, type);

            Debug.WriteLine("Reg: " + type.Name);

        }

        public static void RegisterContentType<T>()
        {
            ClassGuid g = Attribute.GetCustomAttribute(typeof(T), typeof(ClassGuid)) as ClassGuid;

            _contentTypesByGuid.Add(g.Guid, typeof(T));
        }

        public static IEnumerable<Type> GetContentBaseTypes()
        {
            var contentBaseTypes = from c in _contentTypesByGuid.Values where c.Name == "ContentBase" select c;

            // The error is raised when no registered type is named ContentBase and also when
            // several are.
            if (contentBaseTypes.Count() != 1)
                throw new Exception("Unable to locate the type object for ContentBase. ");

            var contentBaseType = contentBaseTypes.First();
 
            // The query is deferred: the filter runs when the caller enumerates it, against
            // whatever the dictionary holds at that time.
            return from t in _contentTypesByGuid.Values where contentBaseType.IsAssignableFrom(t) select t;

        }

        public static Type GetContentType(Guid guid)
        {
            Type type;

            if (_contentTypesByGuid.TryGetValue(guid, out type))
            {
                return type;
            }
            else
                throw new Exception("Unknown class type with guid: " + guid + ". ");
        }

        public static void Initialize(IRuntimeProvider provider)
        {
            _provider = provider;
        }

        public static IEngine Engine { get { return _provider.Engine; } }

        public static TELTETEC.API.License.ILicense License { get { return _provider.License; } }
    }
}
