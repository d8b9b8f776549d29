using System.Windows.Forms;

using System.Drawing;
using System;

/// <summary>
/// Classe qui permet d'afficher un calendrier dans les feuilles DataGridView
/// </summary>
internal sealed class DateEditingControl : DateTimePicker, IDataGridViewEditingControl
{
    private DataGridView dataGridView;
    private bool valueChanged;
    private int rowIndex;

    ///Constructeur
    public DateEditingControl() { this.Format = DateTimePickerFormat.Short; }

    ///Implementation of IDataGridViewEditingControl

    /// <summary>
    /// Propriété récupérant ou définissant la valeur d'entrée date formatée pour une cellule au sein d'une DataGridView
    /// </summary>
    public object EditingControlFormattedValue
    {
        // The value is formatted with the current culture's short date pattern, and the setter
        // parses it back with the same culture.
        get { return this.Value.ToShortDateString(); }
        set
        {
            // Values that are not strings are ignored. A string that cannot be parsed sets the
            // current date and time, not an error.
            if (value is string)
            {
                DateTime cur_date;

                if (DateTime.TryParse((string)value, out cur_date) == true)
                    this.Value = cur_date;
                else
                    this.Value = DateTime.Now;
            }
        }
    }

    /// <summary>
    /// Retourne la valeur d'entrée de date formatée de cette cellule
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return EditingControlFormattedValue; }

    /// <summary>
    /// Applique un style spécifié à l'objet DateTime courant pour une cellule au sein d'une DataGridView
    /// </summary>
    /// <param name="dataGridViewCellStyle"></param>
    public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
    {
        this.Font = dataGridViewCellStyle.Font;
        this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
        this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
    }

    /// <summary>
    /// Retourne ou définit la ligne d'index pour une cellule
    /// </summary>
    public int EditingControlRowIndex
    {
        get { return this.rowIndex; }
        set { this.rowIndex = value; }
    }

    /// <summary>
    /// Détermine si la touche en entrée qu’un utilisateur a enfoncée est une touche d’entrée voulue pour ce contrôle
    /// </summary>
    /// <param name="keyData"></param>
    /// <param name="dataGridViewWantsInputKey"></param>
    /// <returns></returns>
    public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
    {
        // These navigation keys stay with the picker so they change the date parts instead of
        // moving the grid's current cell. Any other key is handled only if the grid does not want
        // it.
        switch (keyData & Keys.KeyCode)
        {
            case Keys.Down:
            case Keys.End:
            case Keys.Home:
            case Keys.Left:
            case Keys.Next:
            case Keys.Prior:
            case Keys.Right:
            case Keys.Up:
                return true;

            default:
                return !dataGridViewWantsInputKey;
        }
    }

    /// <summary>
    /// Prépare le contrôle actif pour l’édition
    /// </summary>
    /// <param name="selectAll"></param>
    public void PrepareEditingControlForEdit(bool selectAll) {}

    /// <summary>
    /// The editor keeps its position when the value changes.
    /// </summary>
    public bool RepositionEditingControlOnValueChange { get { return false; } }

    public DataGridView EditingControlDataGridView
    {
        get { return this.dataGridView; }
        set { this.dataGridView = value; }
    }

    public bool EditingControlValueChanged
    {
        get { return this.valueChanged; }
        set { this.valueChanged = value; }
    }

    public Cursor EditingPanelCursor { get { return base.Cursor; } }

    /// <summary>
    /// The flag is set before the grid is told. The cell is then marked dirty, so the grid commits
    /// the new value when editing ends.
    /// </summary>
    protected override void OnValueChanged(EventArgs eventargs)
    {
        // notifie la valeur et alerte la datagridview après un changement dans la valeur du contrôle de la cellule.
        this.valueChanged = true;
        // This uses the grid assigned through EditingControlDataGridView, so the grid must be set
        // before any value change.
        this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
        base.OnValueChanged(eventargs);
    }
}
