/*
 * Plain data holder for one node in a link graph.
 */
using System;

namespace TELTETEC.API.LinkGraph
{
    public class Node
    {
        public Guid Guid;
        public string Name;
        public string UrlStatus;
        public Guid ClassGuid;
    }
}
