/*
 * Tree record with an id, title, optional parent id, description, notes, a flag and an owning
 * CacheNode. The base-class accessors map onto these fields: GetIdentifier to EntryId, GetMaxRows
 * and SetMaxRows to ParentId, GetSource and SetSource to Owner, and GetIsHidden to ReadOnlyFlag.
 */
using System;


public sealed class RecordEntry2 : StatefulRecordBase, IValidatable {

        internal CacheNode Owner;
        internal int EntryId;
        internal string Title;
        internal System.Nullable<int> ParentId;
        internal string Description;
        internal string Notes;
        internal bool ReadOnlyFlag;
        
        public RecordEntry2() {
        
        }

        /// <summary>
        /// Owner is not set here; SetOwner or SetSource must attach it.
        /// </summary>
        public RecordEntry2(int entryId, string title, System.Nullable<int> parentId, string description, string notes, bool readOnlyFlag) {
            this.EntryId = entryId;
            this.Title = title;
            this.ParentId = parentId;
            this.Description = description;
            this.Notes = notes;
            this.ReadOnlyFlag = readOnlyFlag;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetIsHidden() {
            return this.ReadOnlyFlag;
        }

        public int GetEntryId() {
            return this.EntryId;
        }

        public string GetTitle() {
            return this.Title;
        }

        public System.Nullable<int> ReadParentId() {
            return this.ParentId;
        }

        public string GetDescription() {
            return this.Description;
        }

        public string GetNotes() {
            return this.Notes;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override int GetIdentifier() {
            return this.EntryId;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override System.Nullable<int> GetMaxRows() {
            return this.ReadParentId();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void SetMaxRows(System.Nullable<int> value) {
            // Writes ParentId, so this setter and ReadParentId share one value.
            this.ParentId = value;
        }

        public CacheNode GetOwner() {
            return this.Owner;
        }

        public void SetOwner(CacheNode owner) {
            this.Owner = owner;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override TreeItem GetSource() {
            return this.Owner;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSource(TreeItem source) {
            // Any TreeItem that is not a CacheNode makes this cast throw; null is stored as null.
            this.Owner = (CacheNode)(object)source;
        }
    }
