/*
 * Flattens a tree of dictionary nodes into name/value pairs, depth-first, so each node's pair
 * comes just before its descendants' pairs.
 */
using System;
using System.Collections;
using MY_LIB.ddtp;
using MY_LIB.dictionary;
namespace MY_LIB.utils
{
	public class AppServer
	{
		public static System.Collections.ArrayList getParamList(DictionaryNode nd, System.String str)
		{
			System.Collections.ArrayList vt = new System.Collections.ArrayList();
			if (nd != null && nd.getChildList() != null)
			{
				System.Collections.ArrayList vtChild = nd.getChildList();
				for (int i = 0; i < vtChild.Count; i++)
				{
					DictionaryNode node = (DictionaryNode) vtChild[i];
					System.String sname = StringUtil.nvl(node.mstrName, "");
					System.Collections.ArrayList vtPair = new System.Collections.ArrayList();
					// An empty prefix marks the top level, so names get no leading dot. For child
					// a (value 1) holding b (value 2), the result is [[a,1],[a.b,2]].
					if (str.Equals(""))
					{
						vtPair.Add(sname);
						vtPair.Add(StringUtil.nvl(node.mstrValue, ""));
						vt.Add(vtPair);
						vt.AddRange(getParamList(node, sname));
					}
					else
					{
						vtPair.Add(str + '.' + sname);
						vtPair.Add(StringUtil.nvl(node.mstrValue, ""));
						vt.Add(vtPair);
						vt.AddRange(getParamList(node, str + '.' + sname));
					}
				}
			}
			return vt;
		}
	}
}
