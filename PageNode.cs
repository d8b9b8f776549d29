/*
 * Writes and reads a page node whose Items form a graph of HierarchyNode objects, storing each
 * node once and replacing every node reference with an integer id. Save writes the top-level ids,
 * then the mode and description, then drains the registry's pending queue, writing one record per
 * node; any node first reached through a parent, child or attribute gets a new id and joins the
 * queue. Read follows the same field order, and ItemCache creates or reuses a node for each id, so
 * references can point forward. Read takes records for ids 1 up to the cache's largest key, so a
 * stream reads back only if the registry hands out ids from 1 upward in the order it dequeues
 * nodes.
 */
using System;
using System.IO;

/// <summary>
/// Узел страницы с коллекцией узлов иерархии.
/// </summary>
internal sealed class PageNode : ItemBase
{
    #region Поля

    /// <summary>
    /// Коллекция узлов.
    /// </summary>
    internal HierarchyNode[] Items;

    #endregion


    #region Конструкторы

    /// <summary>
    /// Конструктор по умолчанию.
    /// Используется при чтении из бинарного потока.
    /// </summary>
    public PageNode()
    {
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="res">Режим.</param>
    /// <param name="tName">Описание.</param>
    /// <param name="columns">Коллекция узлов.</param>
    public PageNode(ResultCode res,
        String tName, HierarchyNode[] columns): base(res, tName)
    {
        // The array is kept as given, and Content, Children and GetItems all return this same
        // instance.
        Items = columns;
    }

    #endregion


    #region Свойства

    /// <summary>
    /// Вид элемента.
    /// </summary>
    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Table; }
    }

    /// <summary>
    /// Содержимое элемента.
    /// </summary>
    public override object Content
    {
        get { return Items; }
    }

    /// <summary>
    /// Дочерние узлы.
    /// </summary>
    public override NodeBase[] Children
    {
        // Array covariance lets the HierarchyNode array pass as NodeBase[]; storing a NodeBase
        // that is not a HierarchyNode into it throws ArrayTypeMismatchException.
        get { return Items; }
    }

    #endregion


    #region Методы вспомогательного класса

    /// <summary>
    /// Возвращает коллекцию узлов.
    /// </summary>
    /// <returns>Коллекция узлов.</returns>
    public HierarchyNode[] GetItems()
    {
        return Items;
    }

    /// <summary>
    /// Реализация метода сохранения параметров для
    /// вспомогательного класса.
    /// </summary>
    /// <param name="bw">Бинарный поток на запись.</param>
    public void Save(BinaryWriter bw)
    {
        // A new registry is made on each call, so ids only have meaning within this one stream.
        ObjectRegistry<HierarchyNode> registry = new ObjectRegistry<HierarchyNode>();

        #region Запись данных об узлах

        // A count of -1 marks a null array, so that it can be told apart from an empty array,
        // which is written as 0.
        if (Items == null)
            bw.Write((Int32)(-1));
        else
        {
            bw.Write(Items.Length);

            for (int i = 0; i < Items.Length; i++)
            {
                // Only ids go here; the nodes' contents are written later, in the pending loop
                // after the mode and description.
                bw.Write(registry.GetOrAssignId(Items[i]));
            }
        }

        #endregion


        #region Запись режима и описания

        bw.Write((Int32)Mode2);
        // Every optional value is preceded by a flag byte, 0 for null and 1 for present; Read
        // checks the same flags in the same order.
        if (Description == null)
            bw.Write((Byte)0);
        else
        {
            bw.Write((Byte)1);
            bw.Write(Description);
        }

        #endregion


        #region Запись параметров узлов

        // Assigning ids inside this loop can queue more nodes, so the loop ends only once every
        // node reachable from Items has been written.
        while (!registry.HasNoPending())
        {
            HierarchyNode col = registry.DequeuePending();

            bw.Write(registry.GetOrAssignId(col.parent));

            #region Дочерние узлы

            if (col.children == null)
                bw.Write((Int32)(-1));
            else
            {
                bw.Write(col.children.Length);

                for (int j = 0; j < col.children.Length; j++)
                {
                    bw.Write(registry.GetOrAssignId(col.children[j]));
                }
            }

            #endregion


            #region Атрибуты узла

            if (col.attributes == null)
                bw.Write((Int32)(-1));
            else
            {
                bw.Write(col.attributes.Length);

                for (int j = 0; j < col.attributes.Length; j++)
                {
                    ValidatedValue v = col.attributes[j];

                    if (v == null)
                        bw.Write((Byte)0);
                    else
                    {
                        bw.Write((Byte)1);
                        // Data is a node reference as well, so it is written as a registry id and
                        // may queue that node.
                        bw.Write(registry.GetOrAssignId(v.Data));
                        bw.Write(v.Id);

                        if (v.Label == null)
                            bw.Write((Byte)0);
                        else
                        {
                            bw.Write((Byte)1);
                            bw.Write(v.Label);
                        }

                        if (v.Limit == null)
                            bw.Write((Byte)0);
                        else
                        {
                            bw.Write((Byte)1);
                            // The flag byte has already ruled out null, so the cast to Int32
                            // cannot fail.
                            bw.Write((Int32)v.Limit);
                        }

                        if (v.Note == null)
                            bw.Write((Byte)0);
                        else
                        {
                            bw.Write((Byte)1);
                            bw.Write(v.Note);
                        }

                        if (v.Tag == null)
                            bw.Write((Byte)0);
                        else
                        {
                            bw.Write((Byte)1);
                            bw.Write(v.Tag);
                        }

                        bw.Write(v.IsFlagged);
                    }
                }
            }

            #endregion


            #region Параметры узла

            // This field belongs to the node itself and is separate from the registry id that
            // identifies the record.
            bw.Write(col.id);

            if (col.code == null)
                bw.Write((Byte)0);
            else
            {
                bw.Write((Byte)1);
                bw.Write(col.code);
            }

            if (col.parentId == null)
                bw.Write((Byte)0);
            else
            {
                bw.Write((Byte)1);
                bw.Write((Int32)col.parentId);
            }

            if (col.label == null)
                bw.Write((Byte)0);
            else
            {
                bw.Write((Byte)1);
                bw.Write(col.label);
            }
            
            bw.Write(col.isHidden);

            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Создание объекта и инициализаци
    /// его параметров из бинарного потока.
    /// </summary>
    /// <param name="br">Бинарный поток на чтение.</param>
    /// <returns>Объект с заполненными полями.</returns>
    public static PageNode Load(BinaryReader br)
    {
        // The parameterless constructor leaves all fields unset, and Read fills them from the
        // stream.
        PageNode tr = new PageNode();
        tr.Read(br);

        return tr;
    }


    /// <summary>
    /// Чтение параметров из бинарного потока.
    /// </summary>
    /// <param name="br">Бинарный поток на чтение.</param>
    void Read(BinaryReader br)
    {
        // The cache creates an empty node the first time it sees an id, so a child or parent whose
        // record comes later still resolves to the same instance.
        ItemCache<HierarchyNode> cache = new ItemCache<HierarchyNode>();

        #region Чтение данных об узлах

        int count = br.ReadInt32();

        if (count < 0)
            Items = null;
        else
        {
            // A count of 0 gives an empty array, while -1 gave null above.
            Items = new HierarchyNode[count];

            for (int i = 0; i < count; i++)
            {
                Items[i] = cache.GetOrCreate(br.ReadInt32());
            }
        }

        #endregion


        #region Режим и описание

        // The integer is cast straight to ResultCode, so an undefined value passes through
        // unchecked.
        Mode2 = (ResultCode)br.ReadInt32();
        if (br.ReadByte() == 0)
            Description = null;
        else
            Description = br.ReadString();

        #endregion


        #region Чтение параметров узлов

        // GetMaxKey is evaluated on every pass, so ids first met while reading a record extend the
        // loop. Example: Items holds ids 1 and 2, and node 1's children mention id 3; the maximum
        // rises to 3 and the loop goes on to read node 3.
        for (int i = 1; i <= cache.GetMaxKey(); i++)
        {
            HierarchyNode col = cache.GetOrCreate(i);

            col.parent = cache.GetOrCreate(br.ReadInt32());


            #region Дочерние узлы

            count = br.ReadInt32();

            if (count < 0)
                col.children = null;
            else
            {
                col.children = new HierarchyNode[count];

                for (int j = 0; j < count; j++)
                {
                    col.children[j] = cache.GetOrCreate(br.ReadInt32());
                }
            }
            #endregion


            #region Атрибуты узла

            count = br.ReadInt32();

            if (count < 0)
                col.attributes = null;
            else
            {
                col.attributes = new ValidatedValue[count];

                for (int j = 0; j < count; j++)
                {
                    // The order Data, Id, Label, Limit, Note, Tag, IsFlagged must match Save
                    // exactly, or every later field is misread.
                    if (br.ReadByte() == 0)
                        col.attributes[j] = null;
                    else
                    {
                        ValidatedValue v = new ValidatedValue();
                        col.attributes[j] = v;

                        v.Data = cache.GetOrCreate(br.ReadInt32());
                        v.Id = br.ReadInt32();
                        if (br.ReadByte() == 0)
                            v.Label = null;
                        else
                            v.Label = br.ReadString();

                        if (br.ReadByte() == 0)
                            v.Limit = null;
                        else
                            v.Limit = br.ReadInt32();

                        if (br.ReadByte() == 0)
                            v.Note = null;
                        else
                            v.Note = br.ReadString();

                        if (br.ReadByte() == 0)
                            v.Tag = null;
                        else
                            v.Tag = br.ReadString();

                        v.IsFlagged = br.ReadBoolean();
                    }
                }
            }

            #endregion


            #region Параметры узла

            col.id = br.ReadInt32();

            if (br.ReadByte() == 0)
                col.code = null;
            else
                col.code = br.ReadString();

            if (br.ReadByte() == 0)
                col.parentId = null;
            else
                col.parentId = br.ReadInt32();

            if (br.ReadByte() == 0)
                col.label = null;
            else
                col.label = br.ReadString();

            // Each record ends here, and the next node's record starts right after it with a
            // parent id.
            col.isHidden = br.ReadBoolean();
            #endregion
        }

        #endregion
    }

    #endregion
}
