using System.IO;
using TortaRo;
using TortaRo.Common;

internal sealed class TableSchema : NamedProvider
{
	internal ValidatedValue[] Columns;
	internal HierarchyNode[] Relations;

	public TableSchema(): base() { }

	public TableSchema(ResultCode _Host, string _Name, ValidatedValue[] _Secs, HierarchyNode[] _EqPriceLevelChanges): base(_Host, _Name)
	{
		Columns = _Secs;
		Relations = _EqPriceLevelChanges;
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
			return Columns;
		}
	}
	public override NodeBase[] Children
	{
		get
		{
			return Columns;
		}
	}
	public ValidatedValue[] GetColumns()
	{
		return Columns;
	}

	public override ColumnSetBase[] GetItems()
	{
		return Relations;
	}
	public HierarchyNode[] GetRelations()
	{
		return Relations;
	}

	public void WriteSchema(BinaryWriter w)
	{
		ObjectRegistry<HierarchyNode> r = new ObjectRegistry<HierarchyNode>();
		int i;
		if (Columns == null)
		{
			w.Write(-1);
		}
		else
		{
			w.Write(Columns.Length);
			for (i = 0; i < Columns.Length; i++)
			{
				if (Columns[i] == null)
					w.Write((byte)0);
				else
				{
					w.Write((byte)1);
					w.Write(r.GetOrAssignId(Columns[i].Data));
					w.Write(Columns[i].Id);
					if (Columns[i].Label == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(Columns[i].Label);
					}
					if (Columns[i].Limit == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(Columns[i].Limit.Value);
					}
					if (Columns[i].Note == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(Columns[i].Note);
					}
					if (Columns[i].Tag == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(Columns[i].Tag);
					}
					w.Write(Columns[i].IsFlagged);
				}
			}
		}
		int j;
		if (Relations == null)
			w.Write(-1);
		else
		{
			w.Write(Relations.Length);
			for (j = 0; j < Relations.Length; j++)
				w.Write(r.GetOrAssignId(Relations[j]));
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
			HierarchyNode secRecEqPriceVolumeChange = r.DequeuePending();
			w.Write(r.GetOrAssignId(secRecEqPriceVolumeChange.parent));
			if (secRecEqPriceVolumeChange.children == null)
				w.Write(-1);
			else
			{
				w.Write(secRecEqPriceVolumeChange.children.Length);
				for (int k=0; k < secRecEqPriceVolumeChange.children.Length; k++)
					w.Write(r.GetOrAssignId(secRecEqPriceVolumeChange.children[k]));
			}
			if (secRecEqPriceVolumeChange.attributes == null)
				w.Write(-1);
			else
			{
				w.Write(secRecEqPriceVolumeChange.attributes.Length);
				for (int l = 0; l < secRecEqPriceVolumeChange.attributes.Length; l++)
				{
					if (secRecEqPriceVolumeChange.attributes[l] == null)
						w.Write((byte)0);
					else
					{
						w.Write((byte)1);
						w.Write(r.GetOrAssignId(secRecEqPriceVolumeChange.attributes[l].Data));
						w.Write(secRecEqPriceVolumeChange.attributes[l].Id);
						if (secRecEqPriceVolumeChange.attributes[l].Label == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecEqPriceVolumeChange.attributes[l].Label);
						}
						if (secRecEqPriceVolumeChange.attributes[l].Limit == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecEqPriceVolumeChange.attributes[l].Limit.Value);
						}
						if (secRecEqPriceVolumeChange.attributes[l].Note == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecEqPriceVolumeChange.attributes[l].Note);
						}
						if (secRecEqPriceVolumeChange.attributes[l].Tag == null)
							w.Write((byte)0);
						else
						{
							w.Write((byte)1);
							w.Write(secRecEqPriceVolumeChange.attributes[l].Tag);
						}
						w.Write(secRecEqPriceVolumeChange.attributes[l].IsFlagged);
					}
				}
			}
			w.Write(secRecEqPriceVolumeChange.id);
			if (secRecEqPriceVolumeChange.code == null)
				w.Write((byte)0);
			else
			{
				w.Write((byte)1);
				w.Write(secRecEqPriceVolumeChange.code);
			}
			if (secRecEqPriceVolumeChange.parentId == null)
				w.Write((byte)0);
			else
			{
				w.Write((byte)1);
				w.Write(secRecEqPriceVolumeChange.parentId.Value);
			}
			if (secRecEqPriceVolumeChange.label == null)
				w.Write((byte)0);
			else
			{
				w.Write((byte)1);
				w.Write(secRecEqPriceVolumeChange.label);
			}
			w.Write(secRecEqPriceVolumeChange.isHidden);
		}
	}

	public static TableSchema ReadSchema(BinaryReader r)
	{
		TableSchema secs = new TableSchema();
		secs.Read(r);
		return secs;
	}
	private void Read(BinaryReader r)
	{
		ItemCache<HierarchyNode> secIndex = new ItemCache<HierarchyNode>();
		int i = r.ReadInt32();
		if (i < 0)
			Columns = null;
		else
		{
			Columns = new ValidatedValue[i];
			for (int j=0; j < i; j++)
			{
				if (r.ReadByte() == 0)
					Columns[j] = null;
				else
				{
					Columns[j] = new ValidatedValue();
					Columns[j].Data = secIndex.GetOrCreate(r.ReadInt32());
					Columns[j].Id = r.ReadInt32();
					if (r.ReadByte() == 0)
						Columns[j].Label = null;
					else
						Columns[j].Label = r.ReadString();
					if (r.ReadByte() == 0)
						Columns[j].Limit = null;
					else
						Columns[j].Limit = r.ReadInt32();
					if (r.ReadByte() == 0)
						Columns[j].Note = null;
					else
						Columns[j].Note = r.ReadString();
					if (r.ReadByte() == 0)
						Columns[j].Tag = null;
					else
						Columns[j].Tag = r.ReadString();
					Columns[j].IsFlagged = r.ReadBoolean();
				}
			}
		}
		int k = r.ReadInt32();
		if (k < 0)
			Relations = null;
		else
		{
			Relations = new HierarchyNode[k];
			for (int l = 0; l < k; l++)
				Relations[l] = secIndex.GetOrCreate(r.ReadInt32());
		}
		Mode2 = (ResultCode)r.ReadInt32();
		if (r.ReadByte() == 0)
			Description = null;
		else
			Description = r.ReadString();
		for (int m = 1; m <= secIndex.GetMaxKey(); m++)
		{
			HierarchyNode secRecEqPriceVolumeChange = secIndex.GetOrCreate(m);
			secRecEqPriceVolumeChange.parent = secIndex.GetOrCreate(r.ReadInt32());
			int n = r.ReadInt32();
			if (n < 0)
				secRecEqPriceVolumeChange.children = null;
			else
			{
				secRecEqPriceVolumeChange.children = new HierarchyNode[n];
				for (int num = 0; num < n; num++)
					secRecEqPriceVolumeChange.children[num] = secIndex.GetOrCreate(r.ReadInt32());
			}
			int num2 = r.ReadInt32();
			if (num2 < 0)
				secRecEqPriceVolumeChange.attributes = null;
			else
			{
				secRecEqPriceVolumeChange.attributes = new ValidatedValue[num2];
				for (int num3 = 0; num3 < num2; num3++)
				{
					if (r.ReadByte() == 0)
						secRecEqPriceVolumeChange.attributes[num3] = null;
					else
					{
						secRecEqPriceVolumeChange.attributes[num3] = new ValidatedValue();
						secRecEqPriceVolumeChange.attributes[num3].Data = secIndex.GetOrCreate(r.ReadInt32());
						secRecEqPriceVolumeChange.attributes[num3].Id = r.ReadInt32();
						if (r.ReadByte() == 0)
							secRecEqPriceVolumeChange.attributes[num3].Label = null;
						else
							secRecEqPriceVolumeChange.attributes[num3].Label = r.ReadString();
						if (r.ReadByte() == 0)
							secRecEqPriceVolumeChange.attributes[num3].Limit = null;
						else
							secRecEqPriceVolumeChange.attributes[num3].Limit = r.ReadInt32();
						if (r.ReadByte() == 0)
							secRecEqPriceVolumeChange.attributes[num3].Note = null;
						else
							secRecEqPriceVolumeChange.attributes[num3].Note = r.ReadString();
						if (r.ReadByte() == 0)
							secRecEqPriceVolumeChange.attributes[num3].Tag = null;
						else
							secRecEqPriceVolumeChange.attributes[num3].Tag = r.ReadString();
						secRecEqPriceVolumeChange.attributes[num3].IsFlagged = r.ReadBoolean();
					}
				}
			}
			secRecEqPriceVolumeChange.id = r.ReadInt32();
			if (r.ReadByte() == 0)
				secRecEqPriceVolumeChange.code = null;
			else
				secRecEqPriceVolumeChange.code = r.ReadString();
			if (r.ReadByte() == 0)
				secRecEqPriceVolumeChange.parentId = null;
			else
				secRecEqPriceVolumeChange.parentId = r.ReadInt32();
			if (r.ReadByte() == 0)
				secRecEqPriceVolumeChange.label = null;
			else
				secRecEqPriceVolumeChange.label = r.ReadString();
			secRecEqPriceVolumeChange.isHidden = r.ReadBoolean();
		}
	}
}
