/*
 * A node in a resource tree, holding its own display data and a list of child nodes of the same
 * type, so the tree is built recursively.
 */
using System.Collections.Generic;

namespace TorriRa
{
    /// <summary>
    /// 资源树节点
    /// </summary>
    public class VideoNode
    {
        public string Name { get; set; }
        public string Uuid { get; set; }
        public int Level { get; set; }
        public string Remark { get; set; }
        public bool IsCurrent { get; set; }

        private List<VideoNode> _nodes = new List<VideoNode>();
        public List<VideoNode> Nodes
        {
            get { return _nodes; }
        }
    }
}
