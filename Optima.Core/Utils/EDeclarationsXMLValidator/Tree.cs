/*
 * Keeps a tree of named TreeNode elements with one movable cursor, CurrentNode, which is used both
 * to build the tree and to walk it. CreateNode adds a child under the cursor and descends into it,
 * and CloseCurrentNode climbs back, so the calls must pair up to return to the nameless Root.
 * NextNode walks depth first from the cursor and keeps each node's progress in its
 * CurrentChildPositon.
 */
namespace Optima.Utils.EDeclarationsXMLValidator
{
    public class Tree
    {
        public TreeNode CurrentNode;
        private readonly TreeNode fRoot;
        public TreeNode Root
        {
            get
            {
                return fRoot;
            }
        }

        public Tree()
        {
            fRoot = new TreeNode(null);
            CurrentNode = Root;
        }

        public void CreateNode(string name)
        {
            CurrentNode = CurrentNode.AddNode(name);         
        }

        public void CloseCurrentNode()
        {
            CurrentNode = CurrentNode.ParentNode;
        }

        /// <summary>
        /// Returns the cursor's next child, or, once the children are used up, resets that position
        /// and returns the parent, so parents reappear on the way up. For Root with children A
        /// (holding A1) and B, successive calls give A, A1, A, Root, B, Root, and then null from
        /// then on.
        /// </summary>
        public TreeNode NextNode()
        {
            if (CurrentNode == null)
                return null;

            TreeNode ResultNode;
            if (CurrentNode.Nodes.Count > CurrentNode.CurrentChildPositon)
            {
                ResultNode = CurrentNode.Nodes[CurrentNode.CurrentChildPositon];
                CurrentNode.CurrentChildPositon++;
                CurrentNode = ResultNode;
            }
            else
            {
                CurrentNode.CurrentChildPositon = 0;
                CurrentNode = CurrentNode.ParentNode;
                ResultNode = CurrentNode;
            }
            return ResultNode;
        }
    }
}
