/*
 * Holds the description of one record entry: its category, source entry, title, description,
 * format, and flags for required, editable and visible. All values are set once in the constructor
 * and read back through getters; there are no setters.
 */
using Maintenance;

internal sealed class RecordInfo {
   private RecordCategory category;
   private EntryData2 source;
   private string title;
   private string description;
   private RecordFormat format;
   /// <summary>
   /// The constructor assigns all three flags, so these initial values are replaced on every
   /// construction.
   /// </summary>
   private bool required = true;
   private bool editable = true;
   private bool visible;

   /// <summary>
   /// Arguments are stored exactly as given, nulls included, with no validation.
   /// </summary>
   public RecordInfo(RecordCategory category, EntryData2 source, string title, string description, RecordFormat format, bool required, bool editable, bool visible) {
      this.category = category;
      this.source = source;
      this.title = title;
      this.description = description;
      this.format = format;
      this.required = required;
      this.editable = editable;
      this.visible = visible;
   }

   public bool IsVisible() {
      return this.visible;
   }

   public RecordCategory GetCategory() {
      return this.category;
   }

   public EntryData2 GetSource() {
      return this.source;
   }

   public string GetTitle() {
      return this.title;
   }

   public string GetDescription() {
      return this.description;
   }

   public RecordFormat GetFormat() {
      return this.format;
   }

   public bool IsRequired() {
      return this.required;
   }

   public bool IsEditable() {
      return this.editable;
   }
}
