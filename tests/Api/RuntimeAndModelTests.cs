/*
 * Exercises the API's runtime type registry, event data rules, definition lookups, default search
 * specifications and content wrappers. Wrappers read and write through DictionaryProvider, a
 * RealProxy that answers interface calls from a dictionary, so a test can seed values and then
 * inspect what the wrapper wrote. ContextProvider supplies two distinct sessions and a token
 * scheme in which only "view" resolves to an id. Runtime and Context are set up through static
 * methods and read back through static members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using TELTETEC.API;
using TELTETEC.API.Native;
using TELTETEC.Stubs;
using Xunit;

namespace TELTETEC.Tests.Api
{
    [ClassGuid("5d0c9a10-6f2e-4c55-9d43-0b1e2f3a4c5d")]
    public class NewsPage : ContentBase
    {
        public NewsPage(IContentDataProvider provider) : base(provider) { }
    }

    /// <summary>
    /// Mergeable decides what CanMerge answers for any other event, and Merged counts MergeInSlave
    /// calls, so a test can see whether a merge reached the payload.
    /// </summary>
    public class Payload : APIIEventData
    {
        public bool Mergeable = true;
        public int Merged;
        public bool CanMerge(APIIEventData other) { return Mergeable; }
        public void MergeInSlave(APIIEventData other) { Merged++; }
    }

    // A data provider over a dictionary: each property reads and writes its own entry.
    class DictionaryProvider<T> : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        /// <summary>
        /// T is an interface here; RealProxy can only stand in for interfaces and
        /// MarshalByRefObject types.
        /// </summary>
        public DictionaryProvider() : base(typeof(T)) { }
        public T Provider { get { return (T)GetTransparentProxy(); } }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            // The default result is the zero value of a value type (0, false, default DateTime) or
            // null. Unseeded getters and unknown methods therefore return a default instead of
            // failing, and void is left out because Activator cannot create it.
            object result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            // Dispatch is by method name. set_X stores its one argument under X, and get_X returns
            // the stored value only when X exists. GetDisplayName gives "Page " plus the Name
            // entry and throws KeyNotFoundException if Name was never set.
            if (call.MethodName.StartsWith("set_"))
                Values[call.MethodName.Substring(4)] = call.Args[0];
            else if (call.MethodName.StartsWith("get_") && Values.ContainsKey(call.MethodName.Substring(4)))
                result = Values[call.MethodName.Substring(4)];
            else if (call.MethodName == "GetDisplayName")
                result = "Page " + Values["Name"];
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    class ContextProvider : IContextProvider
    {
        public ISession WebViewSession { get; } = new DictionaryProvider<ISession>().Provider;
        public ISession WebAPISession { get; } = new DictionaryProvider<ISession>().Provider;
        readonly Guid _id = Guid.NewGuid();
        /// <summary>
        /// == on interface types compares references, so only the WebViewSession instance gets
        /// "view"; any other session, null included, gets "api".
        /// </summary>
        public string GetConnectionToken(ISession session) { return session == WebViewSession ? "view" : "api"; }
        /// <summary>
        /// Only "view" resolves, to this instance's fixed id; any other token gives Guid.Empty and
        /// false.
        /// </summary>
        public bool TryGetSessionId(string token, out Guid id) { id = token == "view" ? _id : Guid.Empty; return id != Guid.Empty; }
        public ISession TryGetSessionBySafeId(Guid id) { return id == _id ? WebViewSession : null; }
    }

    /// <summary>
    /// xUnit never runs classes of one collection in parallel, so tests here cannot interleave with
    /// others in ApiRuntime on the static Runtime and Context state.
    /// </summary>
    [Collection("ApiRuntime")]
    public class RuntimeAndModelTests
    {
        /// <summary>
        /// Random per run but distinct, so the merge rows can use Source as a second target that
        /// differs from Target.
        /// </summary>
        static readonly Guid Source = Guid.NewGuid(), Target = Guid.NewGuid();

        [Fact]
        public void Runtime_InitializesAndRegistersContentTypes()
        {
            var host = new CmsHost();
            Runtime.Initialize(host);
            Assert.Same(host, Runtime.Engine);
            Assert.Same(host.License, Runtime.License);

            // Of the two registrations, only the API assembly can supply InnerContentBase, which
            // the lookup below expects by its class GUID; NewsPage is found through its ClassGuid
            // attribute.
            Runtime.RegisterContentAssembly(typeof(ContentBase).Assembly);
            Runtime.RegisterContentType<NewsPage>();
            Assert.Equal(typeof(NewsPage), Runtime.GetContentType(Guid.Parse("5d0c9a10-6f2e-4c55-9d43-0b1e2f3a4c5d")));
            Assert.Equal(typeof(InnerContentBase), Runtime.GetContentType(Guid.Parse("202372f4-8e04-4f51-b7c9-13553a307b85")));
            // The list is ordered by name before comparing, so registration order does not matter;
            // InnerContentBase is expected not to appear in it.
            Assert.Equal(new[] { typeof(ContentBase), typeof(NewsPage) }, Runtime.GetContentBaseTypes().OrderBy(t => t.Name));

            // Expected failures: a GUID that was never registered, registering NewsPage a second
            // time, and registering Payload, which has no ClassGuid and no ContentBase base.
            Assert.ThrowsAny<Exception>(() => Runtime.GetContentType(Guid.NewGuid()));
            Assert.ThrowsAny<Exception>(() => Runtime.RegisterContentType(typeof(NewsPage)));
            Assert.ThrowsAny<Exception>(() => Runtime.RegisterContentType(typeof(Payload)));
        }

        [Fact]
        public void EventData_WaitsForItsDelay()
        {
            // The arguments, as these tests use them, are name, source, target, exclude flag,
            // delay in milliseconds and payload. A 500 ms delay is not ready at once but is 600 ms
            // later, and an event with no delay counts as ready even at DateTime.MinValue. The
            // exclude flag with an empty source throws.
            var delayed = new EventData("e", Source, Target, true, 500, null);
            Assert.False(delayed.IsReady(DateTime.Now));
            Assert.True(delayed.IsReady(DateTime.Now.AddMilliseconds(600)));
            Assert.True(new EventData("e", Guid.Empty, Target, false, 0, null).IsReady(DateTime.MinValue));
            Assert.ThrowsAny<Exception>(() => new EventData("e", Guid.Empty, Target, true, 0, null));
        }

        /// <summary>
        /// Only the first row merges: it has the same name, the other event also excludes, the
        /// target is the same, and the payload agrees. Each later row changes exactly one of these.
        /// A string payload against a Payload master never merges.
        /// </summary>
        [Theory]
        [InlineData("e", true, false, true, true)]
        [InlineData("other", true, false, true, false)]
        [InlineData("e", false, false, true, false)]
        [InlineData("e", true, true, true, false)]
        [InlineData("e", true, false, false, false)]
        public void EventData_MergeRules(string name, bool exclude, bool otherTarget, bool payloadAgrees, bool merges)
        {
            var master = new EventData("e", Source, Target, true, 0, new Payload { Mergeable = payloadAgrees });
            var other = new EventData(name, Source, otherTarget ? Source : Target, exclude, 0, new Payload());
            Assert.Equal(merges, master.CanMerge(other));
            Assert.False(master.CanMerge(new EventData("e", Source, Target, true, 0, "text")));
            // MergeInSlave is also called in rows where CanMerge is false, and the count of 1
            // shows that it still reaches the master's payload.
            master.MergeInSlave(other);
            Assert.Equal(1, ((Payload)master.Data).Merged);
        }

        [Theory]
        [InlineData("e", "data", true)]
        [InlineData("f", "data", false)]
        [InlineData("e", "other", false)]
        [InlineData("e", null, false)]
        public void EventData_Sameness(string name, string data, bool same)
        {
            Assert.Equal(same, new EventData("e", Source, Target, false, 0, "data").IsSame(new EventData(name, Source, Target, false, 0, data)));
        }

        [Fact]
        public void EventData_WithoutPayloads_AreTheSameOnlyWithTheSameName()
        {
            Assert.True(new EventData("e", Source, Target, false, 0, null).IsSame(new EventData("e", Source, Target, false, 0, null)));
            Assert.False(new EventData("e", Source, Target, false, 0, null).IsSame(new EventData("f", Source, Target, false, 0, null)));
        }

        [Fact]
        public void Definition_LooksUpByGuidAndLcid()
        {
            var cls = new APIContentClassInfo { Guid = Guid.NewGuid(), ClassName = "News" };
            var prop = new APIPropertyInfo { Guid = Guid.NewGuid(), CodeName = "Body" };
            var def = new APIDefinition
            {
                ContentClasses = new[] { cls },
                Properties = new[] { prop },
                PropertyTypes = new APIPropertyTypeInfo[0],
                Cultures = new[] { new APICultureInfo { LCID = 1033, Name = "English" } },
            };
            Assert.Same(cls, def.GetContentClass(cls.Guid));
            Assert.Same(prop, def.GetProperty(prop.Guid));
            Assert.Equal("English", def.GetCulture(1033).Name);
            // A missing GUID throws KeyNotFoundException instead of giving null, and a class array
            // holding the same class twice is refused with ArgumentException.
            Assert.Throws<KeyNotFoundException>(() => def.GetPropertyType(Guid.NewGuid()));
            Assert.Throws<ArgumentException>(() => def.ContentClasses = new[] { cls, cls });
        }

        [Theory]
        [InlineData(false, "PublicIndex")]
        [InlineData(true, "ProtectedIndex")]
        public void SearchSpecifications_TextAndName(bool unpublished, string field)
        {
            // IncludeUnpublished picks the index field: PublicIndex when false, ProtectedIndex
            // when true.
            var options = QueryOptions.Default;
            options.IncludeUnpublished = unpublished;
            // "Foo*" is lowercased but keeps its wildcard, and becomes two Or-joined expressions
            // on one field with boosts 50 and 100. The name search is a single And expression on
            // Name with a page size of 20.
            var text = SearchSpecification.DefaultTextSearch("Foo*", options);
            Assert.Equal(ExpressionOperator.Or, text.ExpressionOperator);
            Assert.Equal(new[] { (field, "foo*", 50), (field, "foo*", 100) }, text.Expressions.Select(e => (e.Field, e.Value, e.Boost)));
            var name = SearchSpecification.DefaultNameSearch("Foo", options);
            Assert.Equal((ExpressionOperator.And, "Name", "foo", 20), (name.ExpressionOperator, name.Expressions.Single().Field, name.Expressions.Single().Value, name.PageSize));
            Assert.Throws<ArgumentNullException>(() => SearchSpecification.DefaultNameSearch(null, options));
            Assert.Throws<ArgumentNullException>(() => SearchSpecification.DefaultTextSearch("x", null));
        }

        [Fact]
        public void ContentWrappers_ReadAndWriteThroughTheirProvider()
        {
            var data = new DictionaryProvider<IContentDataProvider>();
            data.Values["Id"] = 12;
            data.Values["IsPublished"] = true;
            var page = new NewsPage(data.Provider);
            // Writes land in the dictionary under the provider's property names: Name under Name,
            // and Info.Published under PublishDate.
            page.Name = "Home";
            page.Info.Published = new DateTime(2024, 1, 1);
            // The false set here does not show in the read below, which still gives the seeded
            // true.
            page.Info.IsPublished = false;
            // No Listorder entry appears afterwards, so the wrapper does not pass this value to
            // the provider under that name.
            page.Listorder = 3;
            Assert.Equal((12, "Home", "Page Home"), (page.Id, (string)data.Values["Name"], page.DisplayName));
            Assert.Equal(new DateTime(2024, 1, 1), data.Values["PublishDate"]);
            Assert.True(page.Info.IsPublished);
            Assert.False(data.Values.ContainsKey("Listorder"));
            Assert.Throws<NotSupportedException>(() => page.Info = null);
            Assert.Throws<NotSupportedException>(() => page.LCID = 1);

            var inner = new DictionaryProvider<IInnerContentDataProvider>();
            inner.Values["Name"] = "Box";
            // Inner content takes its display name from the same GetDisplayName call, so "Box"
            // reads back as "Page Box".
            var box = new InnerContentBase(inner.Provider);
            Assert.Equal("Page Box", box.DisplayName);
            Assert.Throws<NotSupportedException>(() => box.Guid = Guid.NewGuid());

            var provider = new ContextProvider();
            // Context passes each call on to the provider given here. The API session gets "api",
            // "view" resolves to an id that leads back to the view session, and an unknown token
            // gives false.
            Context.Initialize(provider);
            Assert.Same(provider.WebViewSession, Context.WebViewSession);
            Assert.Equal("api", Context.GetConnectionToken(Context.WebAPISession));
            Assert.True(Context.TryGetSessionId("view", out var id));
            Assert.Same(Context.WebViewSession, Context.TryGetSessionBySafeId(id));
            Assert.False(Context.TryGetSessionId("x", out _));
        }
    }
}
