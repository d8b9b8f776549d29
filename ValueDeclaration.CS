  sealed class ValueDeclaration:ItemBase
  {internal ConnectionInfo Options;
   internal ReportOptions2[] Items;
   public ValueDeclaration(){}
   public ValueDeclaration(ResultCode mode, string description, ConnectionInfo options, ReportOptions2[ ] items)
   :base(mode, description)
   {Options = options;
    Items = items;
   }
   public override ViewMode2 Cardinality
   {get{return ViewMode2.Single;}}
   public override object Content
   {get{return Options;}}
   public override NodeBase[ ] Children
   {get{return null;}}
   public ConnectionInfo GetOptions()
   {
    return Options;
   }
   public ReportOptions2[ ] GetItems()
   {
    return Items;
   }
   public void Save(System.IO.BinaryWriter writer)
   {if(Options == null) writer.Write((byte) 0);
    else
    {
     writer.Write((byte) 1);
     writer.Write(Options.Number1);
     writer.Write(Options.Flag1);
     if(Options.Text1 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text1);
     }
     if(Options.Text2 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text2);
     }
     writer.Write(Options.Flag2);
     writer.Write(Options.Flag3);
     if(Options.Text3 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text3);
     }
     if(Options.Text4 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text4);
     }
     if(Options.Text5 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text5);
     }
     if(Options.Text6 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text6);
     }
     if(Options.Text7 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text7);
     }
     if(Options.Text8 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text8);
     }
     if(Options.Text9 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text9);
     }
     if(Options.Text10 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text10);
     }
     if(Options.Text11 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text11);
     }
     if(Options.Text12 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text12);
     }
     if(Options.Text13 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text13);
     }
     if(Options.Text14 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text14);
     }
     writer.Write(Options.Flag4);
     writer.Write(Options.Flag5);
     if(Options.Text15 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text15);
     }
     if(Options.Text16 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text16);
     }
     if(Options.Text17 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text17);
     }
     if(Options.Text18 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text18);
     }
     if(Options.Text19 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text19);
     }
     writer.Write(Options.Flag6);
     writer.Write(Options.Flag7);
     if(Options.Text20 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text20);
     }
     if(Options.Text21 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text21);
     }
     if(Options.Text22 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text22);
     }
     if(Options.Text23 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text23);
     }
     writer.Write(Options.Flag8);
     writer.Write(Options.Flag9);
     if(Options.Text24 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text24);
     }
     if(Options.Text25 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text25);
     }
     if(Options.Text26 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text26);
     }
     if(Options.Text27 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text27);
     }
     if(Options.Text28 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text28);
     }
     if(Options.Text29 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text29);
     }
     writer.Write(Options.Flag10);
     writer.Write(Options.Flag11);
     if(Options.Text30 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text30);
     }
     if(Options.Text31 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text31);
     }
     if(Options.Text32 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text32);
     }
     if(Options.Text33 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text33);
     }
     writer.Write(Options.Flag12);
     writer.Write(Options.Flag13);
     if(Options.Text34 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text34);
     }
     if(Options.Text35 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text35);
     }
     if(Options.Text36 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text36);
     }
     if(Options.Text37 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text37);
     }
     if(Options.Text38 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text38);
     }
     if(Options.Text39 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text39);
     }
     if(Options.Text40 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text40);
     }
     if(Options.Text41 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text41);
     }
     if(Options.Text42 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text42);
     }
     if(Options.Text43 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text43);
     }
     if(Options.Text44 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text44);
     }
     if(Options.Text45 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text45);
     }
     if(Options.Text46 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text46);
     }
     if(Options.Text47 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text47);
     }
     if(Options.Text48 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text48);
     }
     writer.Write(Options.Flag14);
     writer.Write(Options.Flag15);
     writer.Write(Options.Flag16);
     writer.Write(Options.Flag17);
     writer.Write(Options.Flag18);
     writer.Write(Options.Flag19);
     writer.Write(Options.Flag20);
     writer.Write(Options.Flag21);
     writer.Write(Options.Flag22);
     writer.Write(Options.Flag23);
     writer.Write(Options.Flag24);
     writer.Write(Options.Flag25);
     writer.Write(Options.Flag26);
     if(Options.Text49 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text49);
     }
     if(Options.Text50 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text50);
     }
     if(Options.Text51 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text51);
     }
     if(Options.Text52 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text52);
     }
     if(Options.Text53 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text53);
     }
     if(Options.Text54 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text54);
     }
     if(Options.Text55 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text55);
     }
     if(Options.Text56 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text56);
     }
     if(Options.Text57 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text57);
     }
     if(Options.Text58 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text58);
     }
     if(Options.Text59 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text59);
     }
     if(Options.Text60 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text60);
     }
     if(Options.Text61 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text61);
     }
     if(Options.Text62 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text62);
     }
     if(Options.Text63 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text63);
     }
     writer.Write(Options.Flag27);
     writer.Write(Options.Flag28);
     writer.Write(Options.Flag29);
     writer.Write(Options.Flag30);
     writer.Write(Options.Flag31);
     writer.Write(Options.Flag32);
     writer.Write(Options.Flag33);
     writer.Write(Options.Flag34);
     writer.Write(Options.Flag35);
     writer.Write(Options.Flag36);
     writer.Write(Options.Flag37);
     writer.Write(Options.Number2);
     writer.Write(Options.Flag38);
     if(Options.Text64 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text64);
     }
     if(Options.Text65 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text65);
     }
     if(Options.Text66 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text66);
     }
     writer.Write(Options.Flag39);
     writer.Write(Options.Flag40);
     writer.Write(Options.Flag41);
     writer.Write(Options.Flag42);
     writer.Write(Options.Flag43);
     if(Options.Text67 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text67);
     }
     if(Options.Text68 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text68);
     }
     if(Options.Text69 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text69);
     }
     writer.Write(Options.Flag44);
     writer.Write(Options.Flag45);
     if(Options.Text70 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text70);
     }
     if(Options.Text71 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text71);
     }
     writer.Write(Options.Flag46);
     writer.Write(Options.Flag47);
     if(Options.Text72 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text72);
     }
     if(Options.Text73 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text73);
     }
     if(Options.Text74 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text74);
     }
     if(Options.Text75 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text75);
     }
     if(Options.Text76 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text76);
     }
     if(Options.Text77 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text77);
     }
     if(Options.Text78 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text78);
     }
     writer.Write(Options.Flag48);
     writer.Write(Options.Flag49);
     writer.Write(Options.Flag50);
     if(Options.Text79 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text79);
     }
     if(Options.Text80 == null) writer.Write((byte) 0);
     else
     {
      writer.Write((byte) 1);
      writer.Write(Options.Text80);
     }
     writer.Write(Options.Flag51);
     writer.Write(Options.Flag52);
     writer.Write(Options.Flag53);
     writer.Write(Options.Flag54);
    }
    if(Items == null) writer.Write(-1);
    else
    {
     writer.Write(Items.Length);
     for(int index = 0;index < Items.Length; index++)
     {
      if(Items[index] == null) writer.Write((byte) 0);
      else
      {
       writer.Write((byte) 1);
       writer.Write(Items[index].Id);
       writer.Write(Items[index].Level);
       writer.Write(Items[index].IsVisible);
       writer.Write(Items[index].IsLocked);
       writer.Write(Items[index].IsHidden);
       if(Items[index].Title == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Title);
       }
       if(Items[index].Subtitle == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Subtitle);
       }
       if(Items[index].Footer == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Footer);
       }
       if(Items[index].Header == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Header);
       }
       if(Items[index].Prefix == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Prefix);
       }
       if(Items[index].Suffix == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Suffix);
       }
       if(Items[index].Category == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Category);
       }
       if(Items[index].Group == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Group);
       }
       if(Items[index].Format == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Format);
       }
       if(Items[index].Unit == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Unit);
       }
       if(Items[index].Source == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Source);
       }
       if(Items[index].Target == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Target);
       }
       if(Items[index].Tag == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Tag);
       }
       if(Items[index].Alias == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Alias);
       }
       if(Items[index].Pattern == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Pattern);
       }
       writer.Write(Items[index].IsSelected);
       writer.Write(Items[index].IsDefault);
       writer.Write(Items[index].IsExpanded);
       writer.Write(Items[index].IsCollapsed);
       writer.Write(Items[index].IsReadOnly);
       writer.Write(Items[index].IsRequired);
       writer.Write(Items[index].IsSearchable);
       writer.Write(Items[index].IsSortable);
       writer.Write(Items[index].IsExportable);
       writer.Write(Items[index].IsPrintable);
       writer.Write(Items[index].IsDirty);
       if(Items[index].Note == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Note);
       }
       writer.Write(Items[index].IsEnabled);
       if(Items[index].Comment == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Comment);
       }
       writer.Write(Items[index].IsFavorite);
       if(Items[index].Color == null) writer.Write((byte) 0);
       else
       {
        writer.Write((byte) 1);
        writer.Write(Items[index].Color);
       }
       writer.Write(Items[index].IsPinned);
       writer.Write(Items[index].IsArchived);
      }
     }
    }
    writer.Write((int) Mode2);
    if(Description == null) writer.Write((byte) 0);
    else
    {
     writer.Write((byte) 1);
     writer.Write(Description);
    }
   }
   public static ValueDeclaration Load(System.IO.BinaryReader reader)
   {
    ValueDeclaration result = new ValueDeclaration();
    result.Read(reader);
    return result;
   }
   private void Read(System.IO.BinaryReader reader)
   {if(reader.ReadByte() == 0) Options = null;
    else
    {
     Options = new ConnectionInfo();
     Options.Number1 = reader.ReadInt32();
     Options.Flag1 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text1 = null;
     else Options.Text1 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text2 = null;
     else Options.Text2 = reader.ReadString();
     Options.Flag2 = reader.ReadBoolean();
     Options.Flag3 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text3 = null;
     else Options.Text3 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text4 = null;
     else Options.Text4 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text5 = null;
     else Options.Text5 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text6 = null;
     else Options.Text6 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text7 = null;
     else Options.Text7 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text8 = null;
     else Options.Text8 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text9 = null;
     else Options.Text9 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text10 = null;
     else Options.Text10 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text11 = null;
     else Options.Text11 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text12 = null;
     else Options.Text12 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text13 = null;
     else Options.Text13 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text14 = null;
     else Options.Text14 = reader.ReadString();
     Options.Flag4 = reader.ReadBoolean();
     Options.Flag5 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text15 = null;
     else Options.Text15 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text16 = null;
     else Options.Text16 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text17 = null;
     else Options.Text17 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text18 = null;
     else Options.Text18 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text19 = null;
     else Options.Text19 = reader.ReadString();
     Options.Flag6 = reader.ReadBoolean();
     Options.Flag7 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text20 = null;
     else Options.Text20 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text21 = null;
     else Options.Text21 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text22 = null;
     else Options.Text22 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text23 = null;
     else Options.Text23 = reader.ReadString();
     Options.Flag8 = reader.ReadBoolean();
     Options.Flag9 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text24 = null;
     else Options.Text24 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text25 = null;
     else Options.Text25 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text26 = null;
     else Options.Text26 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text27 = null;
     else Options.Text27 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text28 = null;
     else Options.Text28 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text29 = null;
     else Options.Text29 = reader.ReadString();
     Options.Flag10 = reader.ReadBoolean();
     Options.Flag11 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text30 = null;
     else Options.Text30 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text31 = null;
     else Options.Text31 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text32 = null;
     else Options.Text32 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text33 = null;
     else Options.Text33 = reader.ReadString();
     Options.Flag12 = reader.ReadBoolean();
     Options.Flag13 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text34 = null;
     else Options.Text34 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text35 = null;
     else Options.Text35 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text36 = null;
     else Options.Text36 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text37 = null;
     else Options.Text37 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text38 = null;
     else Options.Text38 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text39 = null;
     else Options.Text39 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text40 = null;
     else Options.Text40 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text41 = null;
     else Options.Text41 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text42 = null;
     else Options.Text42 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text43 = null;
     else Options.Text43 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text44 = null;
     else Options.Text44 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text45 = null;
     else Options.Text45 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text46 = null;
     else Options.Text46 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text47 = null;
     else Options.Text47 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text48 = null;
     else Options.Text48 = reader.ReadString();
     Options.Flag14 = reader.ReadBoolean();
     Options.Flag15 = reader.ReadBoolean();
     Options.Flag16 = reader.ReadBoolean();
     Options.Flag17 = reader.ReadBoolean();
     Options.Flag18 = reader.ReadBoolean();
     Options.Flag19 = reader.ReadBoolean();
     Options.Flag20 = reader.ReadBoolean();
     Options.Flag21 = reader.ReadBoolean();
     Options.Flag22 = reader.ReadBoolean();
     Options.Flag23 = reader.ReadBoolean();
     Options.Flag24 = reader.ReadBoolean();
     Options.Flag25 = reader.ReadBoolean();
     Options.Flag26 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text49 = null;
     else Options.Text49 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text50 = null;
     else Options.Text50 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text51 = null;
     else Options.Text51 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text52 = null;
     else Options.Text52 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text53 = null;
     else Options.Text53 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text54 = null;
     else Options.Text54 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text55 = null;
     else Options.Text55 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text56 = null;
     else Options.Text56 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text57 = null;
     else Options.Text57 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text58 = null;
     else Options.Text58 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text59 = null;
     else Options.Text59 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text60 = null;
     else Options.Text60 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text61 = null;
     else Options.Text61 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text62 = null;
     else Options.Text62 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text63 = null;
     else Options.Text63 = reader.ReadString();
     Options.Flag27 = reader.ReadBoolean();
     Options.Flag28 = reader.ReadBoolean();
     Options.Flag29 = reader.ReadBoolean();
     Options.Flag30 = reader.ReadBoolean();
     Options.Flag31 = reader.ReadBoolean();
     Options.Flag32 = reader.ReadBoolean();
     Options.Flag33 = reader.ReadBoolean();
     Options.Flag34 = reader.ReadBoolean();
     Options.Flag35 = reader.ReadBoolean();
     Options.Flag36 = reader.ReadBoolean();
     Options.Flag37 = reader.ReadBoolean();
     Options.Number2 = reader.ReadInt32();
     Options.Flag38 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text64 = null;
     else Options.Text64 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text65 = null;
     else Options.Text65 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text66 = null;
     else Options.Text66 = reader.ReadString();
     Options.Flag39 = reader.ReadBoolean();
     Options.Flag40 = reader.ReadBoolean();
     Options.Flag41 = reader.ReadBoolean();
     Options.Flag42 = reader.ReadBoolean();
     Options.Flag43 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text67 = null;
     else Options.Text67 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text68 = null;
     else Options.Text68 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text69 = null;
     else Options.Text69 = reader.ReadString();
     Options.Flag44 = reader.ReadBoolean();
     Options.Flag45 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text70 = null;
     else Options.Text70 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text71 = null;
     else Options.Text71 = reader.ReadString();
     Options.Flag46 = reader.ReadBoolean();
     Options.Flag47 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text72 = null;
     else Options.Text72 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text73 = null;
     else Options.Text73 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text74 = null;
     else Options.Text74 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text75 = null;
     else Options.Text75 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text76 = null;
     else Options.Text76 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text77 = null;
     else Options.Text77 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text78 = null;
     else Options.Text78 = reader.ReadString();
     Options.Flag48 = reader.ReadBoolean();
     Options.Flag49 = reader.ReadBoolean();
     Options.Flag50 = reader.ReadBoolean();
     if(reader.ReadByte() == 0) Options.Text79 = null;
     else Options.Text79 = reader.ReadString();
     if(reader.ReadByte() == 0) Options.Text80 = null;
     else Options.Text80 = reader.ReadString();
     Options.Flag51 = reader.ReadBoolean();
     Options.Flag52 = reader.ReadBoolean();
     Options.Flag53 = reader.ReadBoolean();
     Options.Flag54 = reader.ReadBoolean();
    }
    int count = reader.ReadInt32();
    if(count < 0) Items = null;
    else
    {
     Items = new ReportOptions2[count];
     for(int index = 0;index < count; index++)
     {
      if(reader.ReadByte() == 0) Items[index] = null;
      else
      {
       Items[index] = new ReportOptions2();
       Items[index].Id = reader.ReadInt32();
       Items[index].Level = reader.ReadInt32();
       Items[index].IsVisible = reader.ReadBoolean();
       Items[index].IsLocked = reader.ReadBoolean();
       Items[index].IsHidden = reader.ReadBoolean();
       if(reader.ReadByte() == 0) Items[index].Title = null;
       else Items[index].Title = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Subtitle = null;
       else Items[index].Subtitle = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Footer = null;
       else Items[index].Footer = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Header = null;
       else Items[index].Header = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Prefix = null;
       else Items[index].Prefix = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Suffix = null;
       else Items[index].Suffix = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Category = null;
       else Items[index].Category = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Group = null;
       else Items[index].Group = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Format = null;
       else Items[index].Format = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Unit = null;
       else Items[index].Unit = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Source = null;
       else Items[index].Source = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Target = null;
       else Items[index].Target = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Tag = null;
       else Items[index].Tag = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Alias = null;
       else Items[index].Alias = reader.ReadString();
       if(reader.ReadByte() == 0) Items[index].Pattern = null;
       else Items[index].Pattern = reader.ReadString();
       Items[index].IsSelected = reader.ReadBoolean();
       Items[index].IsDefault = reader.ReadBoolean();
       Items[index].IsExpanded = reader.ReadBoolean();
       Items[index].IsCollapsed = reader.ReadBoolean();
       Items[index].IsReadOnly = reader.ReadBoolean();
       Items[index].IsRequired = reader.ReadBoolean();
       Items[index].IsSearchable = reader.ReadBoolean();
       Items[index].IsSortable = reader.ReadBoolean();
       Items[index].IsExportable = reader.ReadBoolean();
       Items[index].IsPrintable = reader.ReadBoolean();
       Items[index].IsDirty = reader.ReadBoolean();
       if(reader.ReadByte() == 0) Items[index].Note = null;
       else Items[index].Note = reader.ReadString();
       Items[index].IsEnabled = reader.ReadBoolean();
       if(reader.ReadByte() == 0) Items[index].Comment = null;
       else Items[index].Comment = reader.ReadString();
       Items[index].IsFavorite = reader.ReadBoolean();
       if(reader.ReadByte() == 0) Items[index].Color = null;
       else Items[index].Color = reader.ReadString();
       Items[index].IsPinned = reader.ReadBoolean();
       Items[index].IsArchived = reader.ReadBoolean();
      }
     }
    }
    Mode2 = (ResultCode) reader.ReadInt32();
    if(reader.ReadByte() == 0) Description = null;
    else Description = reader.ReadString();
   }
  }
