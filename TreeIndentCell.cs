/*
 * Draws a tree-grid cell whose text is pushed right according to row depth, with an optional row
 * image, dotted hierarchy lines and an expand or collapse glyph. EnableIndent saves the cell's
 * padding and calls UpdateIndent, which rebuilds the padding from that saved value each time, so
 * offsets do not pile up, and RestorePadding puts the saved value back. UpdateIndent also stores
 * the image size and a top offset in fields that Paint reads to place the image. A click inside
 * the left padding goes to the owning row instead of the base cell.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// A DataGridView cell that can display a tree grid row with indentation
/// </summary>
internal sealed class TreeIndentCell : BorderedTextCell
{
	/// <summary>
	/// Pixel width reserved in place of an image when the row has none, and the image's x offset
	/// inside the tab area.
	/// </summary>
	private int _indent = 15;
	private int _indent0;
	/// <summary>
	/// While false, UpdateIndent does nothing; EnableIndent sets it and RestorePadding clears it.
	/// </summary>
	internal bool isPaddingApplied = false;
	/// <summary>
	/// Padding from before EnableIndent, used as the base for every UpdateIndent.
	/// </summary>
	private Padding _oldPadding;
	/// <summary>
	/// Image width and height plus 2, or _indent and 0 when there is no image; a height of 0 makes
	/// Paint run UpdateIndent again once an image appears.
	/// </summary>
	private int imageWidthInverset;
	private int imageHeightInverset;
	/// <summary>
	/// Top offset Paint uses for an image taller than the cell; UpdateIndent sets it to 2 only when
	/// the text's preferred height is below the padded image height.
	/// </summary>
	private int ImageHalfHeight = 0;

	public TreeIndentCell()
	{
		this._indent = 15;
		this._indent0 = 0;
		this.isPaddingApplied = false;
	}

	/// <summary>
	/// Only the two indent widths are copied here; the saved padding and the image measurements are
	/// not copied by this override.
	/// </summary>
	public override object Clone()
	{
		TreeIndentCell style = (TreeIndentCell)base.Clone();
		style._indent = this._indent;
		style._indent0 = this._indent0;
		return style;
	}

	protected internal void RestorePadding()
	{
		this.isPaddingApplied = false;
		this.Style.Padding = this._oldPadding;
	}

	protected internal void EnableIndent()
	{
		this.isPaddingApplied = true;
		this._oldPadding = this.Style.Padding; // Save the oroginal padding
		UpdateIndent();
	}

	/// <summary>
	/// Left padding is the saved left plus 20 per level plus the image width plus 5; for example,
	/// level 2 with no image and saved left 2 gives 2 + 40 + 15 + 5 = 62, and with a 16x16 image it
	/// gives 2 + 40 + 18 + 5 = 65.
	/// </summary>
	protected internal void UpdateIndent()
	{
		if (!this.isPaddingApplied) return;
		int myLevel = this.GetLevel();
		Padding old = _oldPadding;
		
		// The text's preferred size, measured with no size limit, decides whether the image is
		// taller than the text.
		Graphics g = this.GetOwningRow().Table.CreateGraphics();
		Size preferredSize = base.GetPreferredSize(g, this.InheritedStyle, this.RowIndex, new Size(0, 0));
		g.Dispose();

		Image image = this.GetOwningRow().GetImage();
		if (image != null)
		{
			imageWidthInverset = image.Width + 2;
			imageHeightInverset = image.Height + 2;
		}
		else
		{
			imageWidthInverset = _indent;
			imageHeightInverset = 0;
		}

		// When the image is taller than the text, half the padded image height is added to both
		// the top and the bottom, so a 16-pixel image adds 9 to each.
		if (preferredSize.Height < imageHeightInverset)
		{
            this.Style.Padding = new Padding(
                old.Left + myLevel * 20 + imageWidthInverset + 5,
                old.Top + imageHeightInverset / 2,
                old.Right, 
                old.Bottom + imageHeightInverset / 2);
            this.ImageHalfHeight = 2;
		}
        else
        {
            this.Style.Padding = new Padding(
                old.Left + myLevel * 20 + imageWidthInverset + 5,
                old.Top,                  
                old.Right, old.Bottom);
        }
		
        _indent0 = (myLevel - 1) * _indent + imageWidthInverset + 5;
	}

	/// <summary>
	/// Returns -1 when the cell does not belong to a TreeGridRow.
	/// </summary>
	public int GetLevel()
	{
		TreeGridRow node = this.GetOwningRow();
		if (node == null) return -1;
		return node.GetDepth();
	}

	/// <summary>
	/// X offset of the 20-pixel tab area, which holds the glyph and the lines: 5 at level 1 and 45
	/// at level 3, moving 20 per level like the padding.
	/// </summary>
	protected int GetIndentLeft()
	{
		return (GetLevel() - 1) * 20 + 5;
	}

	protected int GetIndentBase()
	{
		return (GetLevel() - 1) * 20;
	}

	protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
	{
		TreeGridRow node = this.GetOwningRow();
		if (node == null)
		{
			return;
		}
        Image image = node.GetImage(); 
		if (imageHeightInverset == 0 && image != null) UpdateIndent();

		// First paint the default.
		base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

		// Calculate the area in which we need to draw.
		Rectangle tabImage = new Rectangle(
			cellBounds.X + GetIndentLeft(),
			cellBounds.Y,
			20,
			cellBounds.Height - 1);

		// X offset within the tab area of the vertical lines and of the start of the horizontal
		// connector.
		const int iconOffset = 4;

		// Draw the image (if any)
		if (image != null)
		{
			Point ptLocation;
			
			// An image taller than the cell is pinned near the top; otherwise it is centered, so a
			// 22-pixel cell and a 16-pixel image (18 with padding) give y = 11 - 9 = 2 below the
			// cell top.
			if (imageHeightInverset > cellBounds.Height)
			{
				ptLocation = new Point(tabImage.X + this._indent, cellBounds.Y + this.ImageHalfHeight);
			}
			else
			{
				ptLocation = new Point(
					tabImage.X + this._indent,
					((cellBounds.Height) / 2) - ((imageHeightInverset) / 2) + cellBounds.Y);
			}
		
            // The container and clip keep the image inside the cell, and EndContainer restores the
            // clip that was there before.
            GraphicsContainer containerState = graphics.BeginContainer();
            graphics.SetClip(cellBounds);
            graphics.DrawImageUnscaled(image, ptLocation);
            graphics.EndContainer(containerState);
		}

		// Draw the lines to show the hierarchy
		if (node.Table.GetShowLines())
		{
			using (Pen dotted = new Pen(SystemBrushes.ControlDark, 1.0f))
			{
				try
				{
					dotted.DashStyle = DashStyle.Dot;

					bool isLastChild = node.IsLastRow();
					bool isFirstChild = node.IsFirstRow();

					// At depth 1, the first-and-last row gets only the horizontal connector; the
					// last row adds the upper half of the vertical line, the first row the lower
					// half, and the others the full height.
					if (node.GetDepth() == 1)
					{
						if (isFirstChild && isLastChild != false)
						{
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2, tabImage.Right, cellBounds.Top + cellBounds.Height / 2);
						}
						else if (isLastChild)
						{
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2, tabImage.Right, cellBounds.Top + cellBounds.Height / 2);
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2);
						}
						else if (isFirstChild)
						{
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2, tabImage.Right, cellBounds.Top + cellBounds.Height / 2);
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2, tabImage.X + +iconOffset, cellBounds.Bottom);
						}
						else
						{
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2, tabImage.Right, cellBounds.Top + cellBounds.Height / 2);
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top, tabImage.X + iconOffset, cellBounds.Bottom);
						}
					}
					else
					{
						// Draw the line to display the node
						if (isLastChild)
						{
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2, tabImage.Right, cellBounds.Top + cellBounds.Height / 2);
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2);
						}
						else
						{
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top + cellBounds.Height / 2, tabImage.Right, cellBounds.Top + cellBounds.Height / 2);
							graphics.DrawLine(dotted, tabImage.X + iconOffset, cellBounds.Top, tabImage.X + iconOffset, cellBounds.Bottom);
						}

						// Now draw the lines from the upper levels
						TreeGridRow row = node.GetParentRow();
						// Starts one level (20 px) left of this row's own vertical line and moves
						// 20 left for each ancestor.
						int offset = tabImage.X + iconOffset - 20;
						// Walks the ancestors until one is IsBuffered, and draws a full-height
						// line for each ancestor that has children and is not last, so its sibling
						// line runs on past this row.
						while (!row.IsBuffered)
						{
							if (row.HasChildRows() && !row.IsLastRow())
							{
								graphics.DrawLine(dotted, offset, cellBounds.Top, offset, cellBounds.Bottom);
							}
							row = row.GetParentRow();
							offset -= 20;
						}
					}
				}
				finally
				{
					dotted.Dispose();
				}
			}
		}
		// The glyph appears when the row has children or the table shows parents: Contract when
		// IsBound and Expand otherwise, drawn at the left of the tab area about 4 px above its
		// middle.
		if (node.HasChildRows() || node.Table.GetShowParents())
		{
			if (node.IsBound)
			{
                graphics.DrawImage(ImageResources.Contract(), tabImage.X, tabImage.Y + tabImage.Height / 2 - 4);
			}
			else
			{
                graphics.DrawImage(ImageResources.Expand(), tabImage.X, tabImage.Y + tabImage.Height / 2 - 4);
            }
		}
	}

	/// <summary>
	/// Clears the Table.isMouseDown flag that OnMouseDown sets on an indent click.
	/// </summary>
	protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
	{
        base.OnMouseUp(e);
        var node = GetOwningRow();
        if (node == null) return;
        node.Table.isMouseDown = false;
    }

	/// <summary>
	/// A click left of, or on, the left padding edge is not passed to the base cell; it calls
	/// IsRowDeletable on a bound row or AddToTable on an unbound one.
	/// </summary>
	protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
	{
		Point pt = e.Location;
        int xcoord = pt.X;
		Padding p = this.InheritedStyle.Padding;

		//If not on a nested level, let the cell handle the rest.
		if (xcoord > p.Left)
		{
			base.OnMouseDown(e);
			return;
		}
        
        TreeGridRow node = GetOwningRow();
		
		if (node != null)
		{
            node.Table.isMouseDown = true;
            if (node.IsBound)
            {
                node.IsRowDeletable();
            }
            else
            {
                node.AddToTable();
            }
        }
	}

    /// <summary>
    /// Null when the owning row is not a TreeGridRow, which is why callers check the result.
    /// </summary>
    public TreeGridRow GetOwningRow()
	{
		return this.OwningRow as TreeGridRow;
	}
}
