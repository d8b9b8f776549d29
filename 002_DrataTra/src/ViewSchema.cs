using System.IO;
using TortaRo;
using TortaRo.Common;

internal sealed class ViewSchema : NamedProvider
{
	internal AccountChoice[] ViewColumns;
	internal NavigationNode[] ViewRelations;

	public ViewSchema(): base() { }

	public ViewSchema(ResultCode _Host, string _Name, AccountChoice[] _Secs, NavigationNode[] _RateChanges): base(_Host, _Name)
	{
		ViewColumns = _Secs;
		ViewRelations = _RateChanges;
	}

	public override ViewMode2 Cardinality
	{
		get
		{
			return ViewMode2.Table;
		}
	}

	public override object Content
	{
		get
		{
			return ViewColumns;
		}
	}
	public override NodeBase[] Children
	{
		get
		{
			return ViewColumns;
		}
	}
	public AccountChoice[] GetViewColumns()
	{
		return ViewColumns;
	}

	public override ColumnSetBase[] GetItems()
	{
		return ViewRelations;
	}
	public NavigationNode[] GetViewRelations()
	{
		return ViewRelations;
	}

	public void WriteView(BinaryWriter w)
	{
		ObjectRegistry<NavigationNode> r = new ObjectRegistry<NavigationNode>();
		int i;
		if (ViewColumns == null)
		{
			w.Write(-1);
		}
		else
		{
			w.Write(ViewColumns.Length);
			for (i = 0; i < ViewColumns.Length; i++)
			{
				if (ViewColumns[i] == null)
					w.Write((byte)0);
				else
				{
					w.Write((byte)1);
					w.Write(r.GetOrAssignId(ViewColumns[i].Data));
					w.Write(ViewColumns[i].Id);
					if (ViewColumns[i].Label == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Label);
					}
					if (ViewColumns[i].Limit == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Limit.Value);
					}
					if (ViewColumns[i].Note == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Note);
					}
					if (ViewColumns[i].Tag == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Tag);
					}
					if (ViewColumns[i].Text1 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text1);
					}
					if (ViewColumns[i].Text2 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text2);
					}
					if (ViewColumns[i].Text3 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text3);
					}
					if (ViewColumns[i].Text4 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text4);
					}
					if (ViewColumns[i].Text5 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text5);
					}
					if (ViewColumns[i].Text6 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text6);
					}
					if (ViewColumns[i].Text7 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text7);
					}
					if (ViewColumns[i].Text8 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text8);
					}
					if (ViewColumns[i].Text9 == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].Text9);
					}
					w.Write(ViewColumns[i].IsFlagged);
					w.Write(ViewColumns[i].IsEnabled);
				}
			}
		}
		int j;
		if (ViewRelations == null)
			w.Write(-1);
		else
		{
			w.Write(ViewRelations.Length);
			for (j = 0; j < ViewRelations.Length; j++)
				w.Write(r.GetOrAssignId(ViewRelations[j]));
		}
		w.Write((int)Mode2);
		if (Description == null)
			w.Write((byte)0);
		else
		{
			w.Write((byte)1);
			w.Write(Description);
		}
		while (!r.HasNoPending())
		{
			NavigationNode secRecRateChange = r.DequeuePending();
			w.Write(r.GetOrAssignId(secRecRateChange.Parent));
			if (secRecRateChange.Children == null)
				w.Write(-1);
			else
			{
				w.Write(secRecRateChange.Children.Length);
				for (int k=0; k<secRecRateChange.Children.Length; k++)
					w.Write(r.GetOrAssignId(secRecRateChange.Children[k]));
			}
			if (secRecRateChange.Items == null)
				w.Write(-1);
			else
			{
				w.Write(secRecRateChange.Items.Length);
				for (int l = 0; l < secRecRateChange.Items.Length; l++)
				{
					if (secRecRateChange.Items[l] == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(r.GetOrAssignId(secRecRateChange.Items[l].Data));
						w.Write(secRecRateChange.Items[l].Id);
						if (secRecRateChange.Items[l].Label == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Label);
						}
						if (secRecRateChange.Items[l].Limit == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Limit.Value);
						}
						if (secRecRateChange.Items[l].Note == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Note);
						}
						if (secRecRateChange.Items[l].Tag == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Tag);
						}
						if (secRecRateChange.Items[l].Text1 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text1);
						}
						if (secRecRateChange.Items[l].Text2 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text2);
						}
						if (secRecRateChange.Items[l].Text3 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text3);
						}
						if (secRecRateChange.Items[l].Text4 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text4);
						}
						if (secRecRateChange.Items[l].Text5 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text5);
						}
						if (secRecRateChange.Items[l].Text6 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text6);
						}
						if (secRecRateChange.Items[l].Text7 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text7);
						}
						if (secRecRateChange.Items[l].Text8 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text8);
						}
						if (secRecRateChange.Items[l].Text9 == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].Text9);
						}
						w.Write(secRecRateChange.Items[l].IsFlagged);
						w.Write(secRecRateChange.Items[l].IsEnabled);
					}
				}
			}
			w.Write(secRecRateChange.Id);
			if (secRecRateChange.Title == null)
				w.Write((byte)0);
			else
			{
				w.Write((byte)1);
				w.Write(secRecRateChange.Title);
			}
			if (secRecRateChange.ParentId == null)
				w.Write((byte)0);
			else
			{
				w.Write((byte)1);
				w.Write(secRecRateChange.ParentId.Value);
			}
			if (secRecRateChange.Label == null)
				w.Write((byte)0);
			else
			{
				w.Write((byte)1);
				w.Write(secRecRateChange.Label);
			}
			if (secRecRateChange.Url == null)
				w.Write((byte)0);
			else
			{
				w.Write((byte)1);
				w.Write(secRecRateChange.Url);
			}
			w.Write(secRecRateChange.IsExpanded);
		}
	}

	public static ViewSchema ReadView(BinaryReader r)
	{
		ViewSchema secs = new ViewSchema();
		secs.Read(r);
		return secs;
	}
	private void Read(BinaryReader r)
	{
		ItemCache<NavigationNode> secIndex = new ItemCache<NavigationNode>();
		int i = r.ReadInt32();
		if (i < 0)
			ViewColumns = null;
		else
		{
			ViewColumns = new AccountChoice[i];
			for (int j=0; j < i; j++)
			{
				if (r.ReadByte() == 0)
					ViewColumns[j] = null;
				else
				{
					ViewColumns[j] = new AccountChoice();
					ViewColumns[j].Data = secIndex.GetOrCreate(r.ReadInt32());
					ViewColumns[j].Id = r.ReadInt32();
					if (r.ReadByte() == 0)
						ViewColumns[j].Label = null;
					else
						ViewColumns[j].Label = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Limit = null;
					else
						ViewColumns[j].Limit = r.ReadInt32();
					if (r.ReadByte() == 0)
						ViewColumns[j].Note = null;
					else
						ViewColumns[j].Note = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Tag = null;
					else
						ViewColumns[j].Tag = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text1 = null;
					else
						ViewColumns[j].Text1 = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text2 = null;
					else
						ViewColumns[j].Text2 = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text3 = null;
					else
						ViewColumns[j].Text3 = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text4 = null;
					else
						ViewColumns[j].Text4 = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text5 = null;
					else
						ViewColumns[j].Text5 = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text6 = null;
					else
						ViewColumns[j].Text6 = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text7 = null;
					else
						ViewColumns[j].Text7 = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text8 = null;
					else
						ViewColumns[j].Text8 = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].Text9 = null;
					else
						ViewColumns[j].Text9 = r.ReadString();
					ViewColumns[j].IsFlagged = r.ReadBoolean();
					ViewColumns[j].IsEnabled = r.ReadBoolean();
				}
			}
		}
		int k = r.ReadInt32();
		if (k < 0)
			ViewRelations = null;
		else
		{
			ViewRelations = new NavigationNode[k];
			for (int l = 0; l < k; l++)
				ViewRelations[l] = secIndex.GetOrCreate(r.ReadInt32());
		}
		Mode2 = (ResultCode)r.ReadInt32();
		if (r.ReadByte() == 0)
			Description = null;
		else
			Description = r.ReadString();
		for (int m = 1; m <= secIndex.GetMaxKey(); m++)
		{
			NavigationNode secRecRateChange = secIndex.GetOrCreate(m);
			secRecRateChange.Parent = secIndex.GetOrCreate(r.ReadInt32());
			int n = r.ReadInt32();
			if (n < 0)
				secRecRateChange.Children = null;
			else
			{
				secRecRateChange.Children = new NavigationNode[n];
				for (int num = 0; num < n; num++)
					secRecRateChange.Children[num] = secIndex.GetOrCreate(r.ReadInt32());
			}
			int num2 = r.ReadInt32();
			if (num2 < 0)
				secRecRateChange.Items = null;
			else
			{
				secRecRateChange.Items = new AccountChoice[num2];
				for (int num3 = 0; num3 < num2; num3++)
				{
					if (r.ReadByte() == 0)
						secRecRateChange.Items[num3] = null;
					else
					{
						secRecRateChange.Items[num3] = new AccountChoice();
						secRecRateChange.Items[num3].Data = secIndex.GetOrCreate(r.ReadInt32());
						secRecRateChange.Items[num3].Id = r.ReadInt32();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Label = null;
						else
							secRecRateChange.Items[num3].Label = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Limit = null;
						else
							secRecRateChange.Items[num3].Limit = r.ReadInt32();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Note = null;
						else
							secRecRateChange.Items[num3].Note = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Tag = null;
						else
							secRecRateChange.Items[num3].Tag = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text1 = null;
						else
							secRecRateChange.Items[num3].Text1 = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text2 = null;
						else
							secRecRateChange.Items[num3].Text2 = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text3 = null;
						else
							secRecRateChange.Items[num3].Text3 = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text4 = null;
						else
							secRecRateChange.Items[num3].Text4 = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text5 = null;
						else
							secRecRateChange.Items[num3].Text5 = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text6 = null;
						else
							secRecRateChange.Items[num3].Text6 = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text7 = null;
						else
							secRecRateChange.Items[num3].Text7 = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text8 = null;
						else
							secRecRateChange.Items[num3].Text8 = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].Text9 = null;
						else
							secRecRateChange.Items[num3].Text9 = r.ReadString();
						secRecRateChange.Items[num3].IsFlagged = r.ReadBoolean();
						secRecRateChange.Items[num3].IsEnabled = r.ReadBoolean();
					}
				}
			}
			secRecRateChange.Id = r.ReadInt32();
			if (r.ReadByte() == 0)
				secRecRateChange.Title = null;
			else
				secRecRateChange.Title = r.ReadString();
			if (r.ReadByte() == 0)
				secRecRateChange.ParentId = null;
			else
				secRecRateChange.ParentId = r.ReadInt32();
			if (r.ReadByte() == 0)
				secRecRateChange.Label = null;
			else
				secRecRateChange.Label = r.ReadString();
			if (r.ReadByte() == 0)
				secRecRateChange.Url = null;
			else
				secRecRateChange.Url = r.ReadString();
			secRecRateChange.IsExpanded = r.ReadBoolean();
		}
	}
}
