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
					w.Write(r.GetOrAssignId(ViewColumns[i].node));
					w.Write(ViewColumns[i].id);
					if (ViewColumns[i].name == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].name);
					}
					if (ViewColumns[i].groupId == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].groupId.Value);
					}
					if (ViewColumns[i].groupName == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].groupName);
					}
					if (ViewColumns[i].fullName == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].fullName);
					}
					if (ViewColumns[i].inn == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].inn);
					}
					if (ViewColumns[i].kpp == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].kpp);
					}
					if (ViewColumns[i].address == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].address);
					}
					if (ViewColumns[i].bank == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].bank);
					}
					if (ViewColumns[i].bik == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].bik);
					}
					if (ViewColumns[i].settlementAccount == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].settlementAccount);
					}
					if (ViewColumns[i].correspondentAccount == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].correspondentAccount);
					}
					if (ViewColumns[i].comment == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].comment);
					}
					if (ViewColumns[i].code == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(ViewColumns[i].code);
					}
					w.Write(ViewColumns[i].inHolding);
					w.Write(ViewColumns[i].isHidden);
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
						w.Write(r.GetOrAssignId(secRecRateChange.Items[l].node));
						w.Write(secRecRateChange.Items[l].id);
						if (secRecRateChange.Items[l].name == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].name);
						}
						if (secRecRateChange.Items[l].groupId == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].groupId.Value);
						}
						if (secRecRateChange.Items[l].groupName == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].groupName);
						}
						if (secRecRateChange.Items[l].fullName == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].fullName);
						}
						if (secRecRateChange.Items[l].inn == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].inn);
						}
						if (secRecRateChange.Items[l].kpp == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].kpp);
						}
						if (secRecRateChange.Items[l].address == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].address);
						}
						if (secRecRateChange.Items[l].bank == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].bank);
						}
						if (secRecRateChange.Items[l].bik == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].bik);
						}
						if (secRecRateChange.Items[l].settlementAccount == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].settlementAccount);
						}
						if (secRecRateChange.Items[l].correspondentAccount == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].correspondentAccount);
						}
						if (secRecRateChange.Items[l].comment == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].comment);
						}
						if (secRecRateChange.Items[l].code == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecRateChange.Items[l].code);
						}
						w.Write(secRecRateChange.Items[l].inHolding);
						w.Write(secRecRateChange.Items[l].isHidden);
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
					ViewColumns[j].node = secIndex.GetOrCreate(r.ReadInt32());
					ViewColumns[j].id = r.ReadInt32();
					if (r.ReadByte() == 0)
						ViewColumns[j].name = null;
					else
						ViewColumns[j].name = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].groupId = null;
					else
						ViewColumns[j].groupId = r.ReadInt32();
					if (r.ReadByte() == 0)
						ViewColumns[j].groupName = null;
					else
						ViewColumns[j].groupName = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].fullName = null;
					else
						ViewColumns[j].fullName = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].inn = null;
					else
						ViewColumns[j].inn = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].kpp = null;
					else
						ViewColumns[j].kpp = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].address = null;
					else
						ViewColumns[j].address = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].bank = null;
					else
						ViewColumns[j].bank = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].bik = null;
					else
						ViewColumns[j].bik = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].settlementAccount = null;
					else
						ViewColumns[j].settlementAccount = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].correspondentAccount = null;
					else
						ViewColumns[j].correspondentAccount = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].comment = null;
					else
						ViewColumns[j].comment = r.ReadString();
					if (r.ReadByte() == 0)
						ViewColumns[j].code = null;
					else
						ViewColumns[j].code = r.ReadString();
					ViewColumns[j].inHolding = r.ReadBoolean();
					ViewColumns[j].isHidden = r.ReadBoolean();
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
						secRecRateChange.Items[num3].node = secIndex.GetOrCreate(r.ReadInt32());
						secRecRateChange.Items[num3].id = r.ReadInt32();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].name = null;
						else
							secRecRateChange.Items[num3].name = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].groupId = null;
						else
							secRecRateChange.Items[num3].groupId = r.ReadInt32();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].groupName = null;
						else
							secRecRateChange.Items[num3].groupName = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].fullName = null;
						else
							secRecRateChange.Items[num3].fullName = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].inn = null;
						else
							secRecRateChange.Items[num3].inn = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].kpp = null;
						else
							secRecRateChange.Items[num3].kpp = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].address = null;
						else
							secRecRateChange.Items[num3].address = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].bank = null;
						else
							secRecRateChange.Items[num3].bank = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].bik = null;
						else
							secRecRateChange.Items[num3].bik = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].settlementAccount = null;
						else
							secRecRateChange.Items[num3].settlementAccount = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].correspondentAccount = null;
						else
							secRecRateChange.Items[num3].correspondentAccount = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].comment = null;
						else
							secRecRateChange.Items[num3].comment = r.ReadString();
						if (r.ReadByte() == 0)
							secRecRateChange.Items[num3].code = null;
						else
							secRecRateChange.Items[num3].code = r.ReadString();
						secRecRateChange.Items[num3].inHolding = r.ReadBoolean();
						secRecRateChange.Items[num3].isHidden = r.ReadBoolean();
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
