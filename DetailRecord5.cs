/*
 * Data node holding an active flag, label, code, summary, optional parent id and note; the full
 * constructor copies each argument into its field, and each getter returns its field unchanged.
 */
using System;


internal sealed class DetailRecord5 : NodeBase {
        internal bool IsActive;
        internal string Label;
        internal int Code;
        internal string Summary;
        internal System.Nullable<int> ParentId;
        internal string Note;
        /// <summary>
        /// Leaves every field at its default: false, null strings, code 0 and a ParentId without a
        /// value.
        /// </summary>
        public DetailRecord5() {
        }
        public DetailRecord5(bool isActive, string label, int code, string summary, System.Nullable<int> parentId, string note) {
            this.IsActive = isActive;
            this.Label = label;
            this.Code = code;
            this.Summary = summary;
            this.ParentId = parentId;
            this.Note = note;
        }
        public bool GetIsActive() {
            return this.IsActive;
        }
        public string GetLabel() {
            return this.Label;
        }
        public int GetCode() {
            return this.Code;
        }
        public string GetSummary() {
            return this.Summary;
        }
        public System.Nullable<int> GetParentId() {
            return this.ParentId;
        }
        public string GetNote() {
            return this.Note;
        }
    }
