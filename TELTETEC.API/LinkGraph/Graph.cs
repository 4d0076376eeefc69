/*
 * Data holders for a link graph (lists of Node and Edge) and for the query that requests one: a
 * root guid, a depth, and filters on link types, node types, relations and properties.
 */
using System;
using System.Collections.Generic;

namespace TELTETEC.API.LinkGraph
{
    public class Graph
    {
        public List<Node> Nodes;
        public List<Edge> Edges;
    }

    public class ContentGraphQuery
    {
        public Guid RootGuid;
        public int Depth;

        public List<string> LinkTypes;
        public List<string> NodeTypes;

        public Guid[] RelationGuids;

        public bool InverseSelectionRelation;

        public bool InverseSelectionProperty;
        public Guid[] PropertyGuids;
    }
}
