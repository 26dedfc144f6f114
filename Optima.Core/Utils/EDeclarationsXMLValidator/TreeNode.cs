/*
 * Represents one element of the validated XML tree: a name, an ordered list of children, and the
 * details of any validation error recorded on it. Children are held strongly in Nodes, while each
 * child points back to its parent through a WeakReference, so strong references run only from
 * parent to child. Path and PathWithCount rebuild a slash-separated location by following these
 * parent links up to the nameless root, which they leave out.
 */
using System;
using System.Collections.Generic;

namespace Optima.Utils.EDeclarationsXMLValidator
{
    [System.Diagnostics.DebuggerDisplay("{Path}")]
    public class TreeNode
    {
        public List<TreeNode> Nodes;
        WeakReference fParentNode;
        public string LocalFieldName { get; private set; }
        public string FieldName { get; private set; }
        public string FieldValue { get; private set; }
        public string FieldDescription { get; private set; }
        public string FieldType { get; private set; }
        public FieldRestrictions Restrictions { get; private set; }

        /// <summary>
        /// Index of the next child that Tree.NextNode will hand out. It is reset to 0 once the
        /// children are used up, so a later walk starts over.
        /// </summary>
        public int CurrentChildPositon;

        public bool IsError { get; private set; }
        public string ErrorMsg { get; private set; }
        public string Name { get; private set; }

        public TreeNode ParentNode
        {
            get
            {
                // The root is built with a null parent, so its reference is never alive and this
                // returns null. A parent that has been collected also reads as null.
                if ((fParentNode == null) || (!fParentNode.IsAlive))
                    return null;
                else
                    return fParentNode.Target as TreeNode;
            }
        }

        public TreeNode(TreeNode parentNode)
        {
            fParentNode = new WeakReference(parentNode);
            IsError = false;
            Nodes = new List<TreeNode>();
        }

        /// <summary>
        /// Sibling names may repeat; PathWithCount later tells same-named siblings apart by their
        /// position.
        /// </summary>
        public TreeNode AddNode(string Name)
        {
            TreeNode result = new TreeNode(this);
            result.Name = Name;
            Nodes.Add(result);
            return result;
        }


        /// <summary>
        /// A later call overwrites every field of an earlier error on the same node.
        /// </summary>
        public void Error(string localName, string name, string fieldDescription, string value, string fieldType, FieldRestrictions restrictions, string msg)
        {
            ErrorMsg = msg;
            LocalFieldName = localName;
            FieldName = name;
            FieldValue = value;
            FieldType = fieldType;
            FieldDescription = fieldDescription;
            Restrictions = restrictions;
            IsError = true;
        }

        public string Path
        {
            get
            {
                string result = Name;
                if (result == null)
                    return "";

                TreeNode nodeWork;
                nodeWork = fParentNode.Target as TreeNode;
                // Names are prepended while climbing, and the loop stops at the nameless root. For
                // root, then "A", then "B", the path of B is "A/B". A node without a name gives
                // "".
                while ((nodeWork != null) && (nodeWork.Name != null))
                {
                    result = nodeWork.Name + "/" + result;
                    if (nodeWork.fParentNode == null) break;
                    nodeWork = nodeWork.fParentNode.Target as TreeNode;
                }
                return result;
            }
        }

        public string PathWithCount
        {
            get
            {
                if (Name == null)
                    return "";

                List<string> wynik = new List<string>();

                TreeNode CurrentNode = this;
                TreeNode ParentNode = fParentNode.Target as TreeNode;
                while (ParentNode != null)
                {
                    // Counting same-named siblings decides whether an index is needed. Only when
                    // more than one exists is the one-based position among them appended, so the
                    // second X among children X, Y, X under P gives "P/X[2]".
                    int counter = 0;
                    foreach (TreeNode node in ParentNode.Nodes)
                    {
                        if (node.Name == CurrentNode.Name)
                            counter++;
                    }
                    if (counter > 1)
                    {
                        counter = 0;
                        foreach (TreeNode node in ParentNode.Nodes)
                        {
                            if (node.Name == CurrentNode.Name)
                            {
                                counter++;
                                if (node == CurrentNode)
                                    break;
                            }
                        }
                        wynik.Add(string.Format("{0}[{1}]", CurrentNode.Name, counter));
                    }
                    else
                    {
                        wynik.Add(CurrentNode.Name);
                    }

                    if (ParentNode.fParentNode == null) break;
                    CurrentNode = ParentNode;
                    ParentNode = ParentNode.fParentNode.Target as TreeNode;

                }
                // Segments were collected from the node upward, so each one is prepended to
                // restore root-to-leaf order.
                string result = "";
                foreach (string str in wynik)
                {
                    if (result.Length == 0)
                        result = str;
                    else
                        result = str + "/" + result;
                }

                return result;
            }
        }

    }
}
