/*
 * Checks DictionaryNode's dotted-path lookup and creation, prefix lookup, reference nodes, merging
 * and vector storage on a small tree. xUnit builds a new instance for each test, so every test
 * starts from a fresh root holding db.host = localhost.
 */
using System;
using System.Collections;
using MY_LIB.dictionary;
using Xunit;

namespace Tests
{
	public class DictionaryNodeTest
	{
		private DictionaryNode root = new DictionaryNode();
		private DictionaryNode host;

		public DictionaryNodeTest()
		{
			// setChildValue returns the child, so the chain yields the host node itself.
			host = root.setChildValue("db", "").setChildValue("host", "localhost");
		}

		[Fact]
		public void PathsFindAndCreateChildren()
		{
			Assert.Same(host, root.getChild("db.host"));
			Assert.Null(root.getChild("db.port"));
			// With true, a missing path is created and the new node's Value is the empty string. A
			// second call with true returns the same node rather than adding a duplicate.
			DictionaryNode created = root.getChild("port", true);
			Assert.Same(created, root.getChild("port"));
			Assert.Equal("", created.Value);
			DictionaryNode nested = root.getChild("cache.size", true);
			Assert.Same(nested, root.getChild("cache.size", true));
			Assert.Same(nested, root.getChild("cache.size"));
		}

		[Fact]
		public void PrefixLookupKeepsTheDeepestMatch()
		{
			// getChildLike walks as far as the name matches: db.hostname stops at host and
			// db.other at db. A name whose first part matches nothing gives null.
			Assert.Same(host, root.getChildLike("db.hostname"));
			Assert.Same(root.getChild("db"), root.getChildLike("db.other"));
			Assert.Null(root.getChildLike("cache"));
		}

		[Fact]
		public void ReferencesReadThroughTheNodeTheyName()
		{
			// A reference node's value is a path read from mndRoot. Reading hostRef therefore
			// gives the target's value, and a path through alias reaches db's children.
			DictionaryNode alias = root.setChildValue("alias", "db");
			alias.miType = DictionaryNode.TYPE_REFERENCE;
			alias.mndRoot = root;
			DictionaryNode hostRef = root.setChildValue("hostRef", "db.host");
			hostRef.miType = DictionaryNode.TYPE_REFERENCE;
			hostRef.mndRoot = root;

			Assert.Equal("localhost", hostRef.Value);
			Assert.Same(host, root.getChild("alias.host"));
			Assert.Same(host, alias.getChildList()[0]);
		}

		[Fact]
		public void MergeJoinsChildrenByName()
		{
			DictionaryNode other = new DictionaryNode();
			other.setChildValue("db", "").setChildValue("port", "5432");
			other.setChildValue("cache", "on");

			root.merge(other);

			Assert.Equal("localhost", root.getChild("db.host").Value);
			Assert.Equal("5432", root.getChild("db.port").Value);
			Assert.Equal("on", root.getChild("cache").Value);
			// db from the other tree is merged into the existing node, not added a second time.
			Assert.Single(root.getChildList(), (object) root.getChild("db"));
		}

		[Fact]
		public void VectorsBecomeIndexedChildrenAndBack()
		{
			// A list's elements become children named by their index, with nested lists handled
			// the same way, and Vector rebuilds the list.
			root.setChildVector("list", new ArrayList{"a", new ArrayList{"b", "c"}});

			Assert.Equal("c", root.getChild("list.1.1").Value);
			ArrayList vt = root.getChild("list").Vector;
			Assert.Equal("a", vt[0]);
			Assert.Equal(new ArrayList{"b", "c"}, (ArrayList) vt[1]);
		}
	}
}
