/*
 * Static helpers that lay out WinForms controls in a label-and-field form. PairControls matches
 * each control in one container with a label in another by vertical position. It produces
 * ControlBinding pairs, which StackControls and AlignLabels then act on. StackControls closes the
 * gaps left by hidden controls, and AlignLabels right-aligns the labels and stretches the controls
 * to a shared right edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal static class ControlLayout
{
    /// <summary>
    /// Moves visible controls and their labels up by the total height freed by the hidden ones
    /// above them, and returns that total. Example: A is visible at Top 0 with height 20, B is
    /// hidden at Top 30 with height 20, and C is visible at Top 60. After A the bottom is 20, and B
    /// adds 50 - 20 = 30 to the shift. C therefore moves to Top 30, and the method returns 30.
    /// </summary>
    public static int StackControls(ControlBinding[] value)
    {
        // Sorting by Top lets the gap arithmetic run from top to bottom. OrderBy builds a new
        // array, so the caller's array order is untouched.
        value = value.OrderBy(a => a.GetControl().Top).ToArray();

        int legend = 0;
        int bottom = 0;

        foreach (ControlBinding v in value)
        {
            if (v.GetControl().Visible)
            {
                bottom = v.GetControl().Top + v.GetControl().Height;
                if (v.GetLabel() != null)
                    bottom = Math.Max(v.GetLabel().Top + v.GetLabel().Height, bottom);

                if (v.GetLabel() != null)
                    v.GetLabel().Top -= legend;
                v.GetControl().Top -= legend;
            }
            else
            {
                // A hidden control hides its label too. The space from the previous bottom down to
                // the lower of its two bottoms is added to the shift, and because bottom starts at
                // 0, a hidden first row also counts the space above it.
                if (v.GetLabel() != null)
                {
                    v.GetLabel().Visible = false;
                }

                int newBottom = v.GetControl().Top + v.GetControl().Height;
                if (v.GetLabel() != null)
                    newBottom = Math.Max(v.GetLabel().Top + v.GetLabel().Height, newBottom);

                legend += (newBottom - bottom);
                bottom = newBottom;
            }
        }

        return legend;
    }

    public static List<Control> ToControlList(this Control.ControlCollection value)
    {
        List<Control> ret = new List<Control>(value.Count);
        foreach (object o in value)
        {
            Control c = o as Control;
            if (c != null)
                ret.Add(c);
        }

        return ret;
    }
    public static List<Control> ToSortedControlList(this Control.ControlCollection value, Func<Control, int> orderKeySelector)
    {
        return value.ToControlList().OrderBy(orderKeySelector).ToList();
    }

    /// <summary>
    /// True when the bottom edge of value lies within the vertical span of by, edges included; a
    /// null value never matches.
    /// </summary>
    static bool IsAlignedWith(Control value, Control by)
    {
        if (value == null)
            return false;
        if (value.Top + value.Height < by.Top)
            return false;
        if (value.Top + value.Height > by.Top + by.Height)
            return false;

        return true;
    }
    /// <summary>
    /// Despite the local names, the children of value act as labels and the children of by act as
    /// controls. Each child of by, in Top order, is paired with the first child of value (also in
    /// Top order) whose bottom falls inside it, or with a null label when none does. The result has
    /// one binding per child of by.
    /// </summary>
    public static ControlBinding[] PairControls(Control value, Control by)
    {
        List<Control> byControls = value.Controls.ToSortedControlList(delegate (Control i)
        {
            return i.Top;
        });
        List<Control> valueControls = by.Controls.ToSortedControlList(delegate (Control i)
        {
            return i.Top;
        });

        List<ControlBinding> ret = new List<ControlBinding>(valueControls.Count);

        foreach (Control i in valueControls)
        {
            Control refer = byControls.FirstOrDefault(delegate (Control a)
            {
                return IsAlignedWith(a, i);
            });

            ControlBinding binding = new ControlBinding();
            binding.SetLabel(refer);
            binding.SetControl(i);
            ret.Add(binding);
        }

        return ret.ToArray();
    }

    public static void AlignRightOf(Control value, Control by)
    {
        by.Left = value.Right + 10;
    }
    /// <summary>
    /// The first pass finds the widest label and the rightmost control edge. The second pass
    /// right-aligns every label to end at 10 plus that width, starts each control at that same x,
    /// and widens it to the shared right edge. Example: with label widths 40 and 60 and control
    /// rights 200 and 250, the labels end at 70 (the 40-wide one gets Left 30), and the controls
    /// get Left 70 and Width 180.
    /// </summary>
    public static void AlignLabels(ControlBinding[] value)
    {
        int label = 0, copy = 0;
        foreach (ControlBinding v in value)
        {
            if (v.GetLabel() != null && v.GetLabel().Width > label)
                label = v.GetLabel().Width;
            if (v.GetControl().Right > copy)
                copy = v.GetControl().Right;
        }

        foreach (ControlBinding v in value)
        {
            if (v.GetLabel() != null)
                v.GetLabel().Left = 10 + label - v.GetLabel().Width;
            v.GetControl().Left = label + 10;
            v.GetControl().Width = copy - v.GetControl().Left;
        }
    }
    /// <summary>
    /// Moves every non-null control so its right edge matches the rightmost one; widths are kept
    /// and null entries are skipped.
    /// </summary>
    public static void AlignRightEdges(Control[] value)
    {
        int right = 0;
        foreach (Control c in value)
        {
            if (c != null && c.Right > right)
                right = c.Right;
        }

        foreach (Control c in value)
        {
            if (c != null)
                c.Left = right - c.Width;
        }
    }
}
