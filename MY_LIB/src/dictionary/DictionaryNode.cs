/*
 * Holds a tree of named string nodes used as a metadata dictionary, addressed by dot-separated
 * paths such as "a.b.c". A TYPE_REFERENCE node stores a path in mstrValue that is resolved from
 * mndRoot. Value, the lookups and getChildList fall through to that referenced node, so one
 * subtree can share another's entries. getChild finds or creates nodes by exact name and
 * getChildLike finds them by name prefix. The set methods write values and index-named vector
 * children, and merge grafts another tree in by name.
 */
using System;
using System.Collections;

namespace MY_LIB.dictionary
{
    //////////////////////////////////////////////////////////////////
    /** 表示元数据字典中的一个节点。
     * @version DCOM 2
     */
    public class DictionaryNode
    {
        public const int TYPE_VALUE = 0;
        public const int TYPE_REFERENCE = 1;
        public const int TYPE_VECTOR = 2;
        public const int TYPE_LONG_STRING = 3;
        /// <summary>
        /// Only TYPE_REFERENCE changes how Value and the lookups behave; setChildVector sets
        /// TYPE_VECTOR, and Value reads every other type as a plain value.
        /// </summary>
        public int miType = TYPE_VALUE;
        public const string SEPARATOR_SYMBOL = ".";

        public string mstrName;
        /// <summary>
        /// A plain value, or, for a reference node, the path of its target below mndRoot.
        /// </summary>
        public string mstrValue;
        /// <summary>
        /// Null until the first child is added; insertion order decides which of two same-named
        /// children a lookup returns.
        /// </summary>
        public ArrayList mvtChild;
        /// <summary>
        /// Never assigned in this class; it must be set before a reference node is read, since
        /// every reference lookup starts from it.
        /// </summary>
        public DictionaryNode mndRoot;

        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            //该类型涉及父子关系中因为父子关系变化而产生的值的变化
            get
            {
                // References chain: the target's own Value is used, so a reference to a reference
                // resolves to the final plain value, and a missing target gives null rather than
                // an empty string.
                if (mstrValue != null && miType == TYPE_REFERENCE)
                {
                    //从root进行处理
                    DictionaryNode ndChild = this.mndRoot.getChild(mstrValue);
                    if (ndChild != null)
                    {
                        string strValue= ndChild.Value;
                        return strValue;
                    }
                    return null;
                }
                else
                {
                    string strValue = "";
                    if (mstrValue != null) strValue = mstrValue;
                    return strValue;
                }
            }
        }

        /// <summary>
        /// 数组
        /// </summary>
        public ArrayList Vector
        {
            // Children that have children of their own become nested lists and the others give
            // their Value; e.g. children 0="a" and 1 holding 0="b" give ["a", ["b"]]. A node
            // without children gives an empty list.
            get
            {
                ArrayList vt = new ArrayList();
                for (int i = 0; mvtChild != null && i < mvtChild.Count; i++)
                {
                    DictionaryNode nd = (DictionaryNode)mvtChild[i];
                    if (nd.mvtChild != null && nd.mvtChild.Count > 0)
                        vt.Add(nd.Vector);
                    else
                        vt.Add(nd.Value);
                }
                return vt;
            }
        }


        //////////////////////////////////////////////////////////////////
        /** 在本字典中查找指定名称的子节点，请注意：如果路径中存在同名的节点，该方法一定
         * 获取最先建立的节点。
         * @param strPath 要查找的节点的名称，该名称是相应子元素与其从根节点下级子节点的
         * 名称系列联合而成，相互之间以“.”间隔。
         * @version DCOM 2.0
         */
        public DictionaryNode getChild(String strPath, bool bCreateIfNotExist)
        {
            DictionaryNode nd = null;

            int iName = strPath.IndexOf(SEPARATOR_SYMBOL);
            if (iName < 0)
            {
                if (mvtChild != null)
                {
                    // The query is trimmed and then compared exactly, and the first match in list
                    // order is returned.
                    strPath = strPath.Trim();
                    for (int i = 0; i < mvtChild.Count; i++)
                    {
                        DictionaryNode nd1 = (DictionaryNode)mvtChild[i];
                        if (nd1.mstrName.Equals(strPath)) return nd1;
                    }
                }
                // An undotted miss is created here, so with bCreateIfNotExist the reference lookup
                // below is never reached for it; the new node has no mndRoot.
                if (bCreateIfNotExist)
                {
                    nd = new DictionaryNode();
                    nd.mstrName = strPath;
                    if (mvtChild == null) mvtChild = new ArrayList();
                    mvtChild.Add(nd);
                }
            }
            else
            {
                String strName1 = strPath.Substring(0, iName).Trim(),
                        strPath1 = strPath.Substring(iName + 1).Trim();
                // This only looks up, so with bCreateIfNotExist a miss falls through to the create
                // below.
                nd = getChild(strName1);
                // A trailing separator, as in "a.", leaves an empty rest and returns node a.
                if (nd != null && strPath1.Length > 0) nd = nd.getChild(strPath1);
            }
            //从参考值里进行查找
            if (nd == null && mstrValue != null && miType == TYPE_REFERENCE)
            {
                DictionaryNode ndRef = mndRoot.getChild(mstrValue);
                if (ndRef != null) nd = ndRef.getChild(strPath);
            }

            // A dotted path that still misses is created one segment at a time: the first segment
            // here, unless it is found, and the rest inside it.
            if (bCreateIfNotExist && nd == null)
            {
                // For "a.b.c" with only a present, b is created inside a and c inside b; only
                // dotted paths reach this point, because undotted ones were created above.
                String strName1 = strPath.Substring(0, iName).Trim(),
                        strPath1 = strPath.Substring(iName + 1).Trim();
                nd = getChild(strName1);
                if (nd == null) nd = getChild(strName1, true);
                if (strPath1.Length > 0) nd = nd.getChild(strPath1, true);
            }

            return nd;
        }

        //////////////////////////////////////////////////////////////////
        /** 在本字典中查找指定名称的子节点，请注意：如果路径中存在同名的节点，该方法一定
         * 获取最先建立的节点。
         * @param strPath 要查找的节点的名称，该名称是相应子元素与其从根节点下级子节点的
         * 名称系列联合而成，相互之间以“.”间隔。
         * @version DCOM 2.0
         */
        public DictionaryNode getChild(String strPath)
        {
            return getChild(strPath, false);
        }

        //////////////////////////////////////////////////////////////////
        /** 在本字典中查找指定名称的子节点  。
         * @param strPath 要查找的节点的名称，该名称是相应子元素与其从根节点下级子节点的
         * 名称系列联合而成，相互之间以“.”间隔。
         * @version DCOM 2.0
         */
        public DictionaryNode getChildLike(String strPath)
        {
            // Works like getChild but never creates nodes, and a child matches when the query
            // starts with its name: with children "ab" then "abc", the query "abcd" returns "ab".
            if (strPath == null) return null;

            DictionaryNode nd = null;

            int iName = strPath.IndexOf(SEPARATOR_SYMBOL);
            if (iName < 0)
            {

                if (mvtChild != null)
                {
                    strPath = strPath.Trim();
                    for (int i = 0; i < mvtChild.Count; i++)
                    {
                        DictionaryNode nd1 = (DictionaryNode)mvtChild[i];
                        if (strPath.StartsWith(nd1.mstrName)) return nd1;
                    }
                }

            }
            else
            {
                String strName1 = strPath.Substring(0, iName).Trim(),
                        strPath1 = strPath.Substring(iName + 1).Trim();
                nd = getChildLike(strName1);
                if (nd != null && strPath1.Length > 0)
                {
                    DictionaryNode nd1 = nd.getChildLike(strPath1);
                    // If the rest is not found, the node of the first segment is kept, so a
                    // partial path returns its deepest match instead of null.
                    if (nd1 != null) nd = nd1;
                }
            }
            //从参考值里进行查找
            if (nd == null && mstrValue != null && miType == TYPE_REFERENCE)
            {
                DictionaryNode ndRef = mndRoot.getChildLike(mstrValue);
                if (ndRef != null) nd = ndRef.getChildLike(strPath);
            }

            return nd;
        }

        //////////////////////////////////////////////////////////////////
        /** 获取当前所有子节点以及通过链接方式引用的集合，不包含from符合条件的节点
         * @version DCOM 2
         */
        public ArrayList getChildList()
        {
            // Passing this node as ndFirst stops the reference chain when it leads back to where
            // it started.
            return this.getChildList(this);
        }
        //////////////////////////////////////////////////////////////////
        /** 获取当前所有子节点以及通过链接方式引用的集合，不包含ndFrom符合条件的节点
         * @version DCOM 2
         */
        public ArrayList getChildList(DictionaryNode ndFirst)
        {
            ArrayList vtResult = new ArrayList();
            // Own children come first, then those collected from the referenced node and from its
            // references in turn; same-named entries are not removed.
            if (mvtChild != null) vtResult.AddRange(mvtChild);

            if (mstrValue != null && miType == TYPE_REFERENCE)
            {
                DictionaryNode nd = mndRoot.getChild(mstrValue);
                if (nd != null)
                {
                    if (nd != ndFirst) vtResult.AddRange(nd.getChildList(ndFirst));
                }
            }
            return vtResult;
        }

        //////////////////////////////////////////////////////////////////
        /// <summary>
        /// 将目标字典树挂接到本字典下，形成树的合并。
        /// </summary>
        /// <remarks>
        /// 默认按照子节点名称队目标节点树进行归并，如果发现子节点匹配则并入，如果
        /// 没有则挂接到子节点上。
        /// </remarks>
        /// <param name="ndDes">
        /// 要合并到本字典树的目标字典树根节点的引用。
        /// </param>
        public void merge(DictionaryNode ndDes)
        {
            if (ndDes == null || ndDes.mvtChild == null) return;
            for (int i = 0; i < ndDes.mvtChild.Count; i++)
            {
                DictionaryNode ndItem = (DictionaryNode)ndDes.mvtChild[i];
                // The name goes through getChild, so on a reference node a match inside the
                // referenced node also counts as present.
                DictionaryNode nd = this.getChild(ndItem.mstrName);
                if (nd == null)
                {
                    if (mvtChild == null) mvtChild = new ArrayList();
                    // The incoming node object itself is attached, not a copy, so both trees share
                    // it afterwards.
                    this.mvtChild.Add(ndItem);
                }
                else
                {
                    // Existing nodes keep their own value and type; only the incoming children are
                    // merged below them, recursively.
                    if (ndItem.mvtChild != null) nd.merge(ndItem);
                }
            }
        }

        //////////////////////////////////////////////////////////////////
        /** 给指定名称的子节点设置值。
         * @version DCOM 2.0
         */
        public DictionaryNode setChildValue(String strName, String strValue)
        {
            // An existing node, including one found through a reference, is updated in place and
            // keeps its type; otherwise a child named strName is appended.
            DictionaryNode nd = this.getChild(strName);
            if (nd == null)
            {
                nd = new DictionaryNode();
                nd.mstrName = strName;
                if (mvtChild == null) mvtChild = new ArrayList();
                mvtChild.Add(nd);
            }
            nd.mstrValue = strValue;
            return nd;
        }

        //////////////////////////////////////////////////////////////////
        /** 给指定名称的子节点设置数组。
         * @version DCOM 2.0
         */
        public DictionaryNode setChildVector(String strName, ArrayList vtValue)
        {

            DictionaryNode nd = setChildValue(strName, "");
            nd.miType = TYPE_VECTOR;
            // Elements become children named "0", "1" and so on in list order; nested ArrayLists
            // become nested vectors, and every other element must be a string or null.
            for (int i = 0; i < vtValue.Count; i++)
            {
                object obj = vtValue[i];
                if (obj != null && obj is ArrayList)
                    nd.setChildVector(Convert.ToString(i), (ArrayList)obj);
                else
                    nd.setChildValue(Convert.ToString(i), ((String)obj));
            }
            return nd;
        }

        //////////////////////////////////////////////////////////////////
        /** 给指定名称的子节点设置值集合。
         * @version DCOM 2.0
         */
        public DictionaryNode setChildValue(String strName, String strValue, ArrayList vtChild)
        {
            DictionaryNode nd = this.getChild(strName);
            if (nd == null)
            {
                nd = new DictionaryNode();
                nd.mstrName = strName;
                if (mvtChild == null) mvtChild = new ArrayList();
                mvtChild.Add(nd);
            }
            nd.mstrValue = strValue;
            // The given list becomes the child list as it is, replacing any earlier children; null
            // leaves the node with no children.
            nd.mvtChild = vtChild;
            return nd;
        }


        public DictionaryNode()
        {
			
        }
    }
}
