/*
 * Plain data for link-graph edges: an Edge joins two node guids and can hold several EdgeLink
 * entries, each pairing two content paths with a property guid and a relation guid.
 */
using System;

namespace TELTETEC.API.LinkGraph
{
    public class Edge
    {
        public string Id;
        public string Name;
        public Guid Guid1;
        public Guid Guid2;
        public string LinkType;
        public EdgeLink[] Links;

        public bool HasHtmlLink;
    }

    public class EdgeLink
    {
        public string LinkType;
        public ContentPath Path1;
        public ContentPath Path2;
        public Guid PropertyGuid;
        public Guid RelationGuid;
    }
}
