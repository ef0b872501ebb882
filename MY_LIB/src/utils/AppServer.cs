using System;
using System.Collections;
using MY_LIB.ddtp;
using MY_LIB.dictionary;
namespace MY_LIB.utils
{
	/// <summary>
	/// Flattens a DictionaryNode tree into a flat list of [name, value] pairs.
	/// </summary>
	public class AppServer
	{
		public static System.Collections.ArrayList getParamList(DictionaryNode nd, System.String str)
		{
			System.Collections.ArrayList vt = new System.Collections.ArrayList();
			if (nd != null && nd.getChildList() != null)
			{
				System.Collections.ArrayList vtT = nd.getChildList();
				for (int i = 0; i < vtT.Count; i++)
				{
					DictionaryNode node = (DictionaryNode) vtT[i];
					System.String sname = StringUtil.nvl(node.mstrName, "");
					System.Collections.ArrayList vtGData = new System.Collections.ArrayList();
					// Top-level children use their own name. Deeper nodes get dot-joined paths, so
					// a child "b" under "a" is listed as "a.b", right after "a" (depth first). A
					// null str throws here.
					if (str.Equals(""))
					{
						vtGData.Add(sname);
						vtGData.Add(StringUtil.nvl(node.mstrValue, ""));
						vt.Add(vtGData);
						vt.AddRange(getParamList(node, sname));
					}
					else
					{
						vtGData.Add(str + '.' + sname);
						vtGData.Add(StringUtil.nvl(node.mstrValue, ""));
						vt.Add(vtGData);
						vt.AddRange(getParamList(node, str + '.' + sname));
					}
				}
			}
			return vt;
		}
	}
}
