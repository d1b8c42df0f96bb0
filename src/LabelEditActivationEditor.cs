using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ComponentOwl.BetterListView
{
	/// <summary>Drop-down editor with one check box per flag of a [Flags] enum value.</summary>
	public class LabelEditActivationEditor : UITypeEditor
	{
		/// <summary>Returns DropDown.</summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>Lets the user check single-bit flags; returns the value unchanged if it is not a [Flags] enum.</summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (!(value is Enum) || provider == null)
			{
				return value;
			}

			Type enumType = value.GetType();

			if (!enumType.IsDefined(typeof(FlagsAttribute), false))
			{
				return value;
			}

			IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

			if (editorService == null)
			{
				return value;
			}

			Type underlyingType = Enum.GetUnderlyingType(enumType);
			long current = LabelEditActivationEditor.ToBits(value, underlyingType);

			List<long> flags = new List<long>();

			using (CheckedListBox listBox = new CheckedListBox())
			{
				listBox.CheckOnClick = true;
				listBox.BorderStyle = BorderStyle.None;

				foreach (object flagValue in Enum.GetValues(enumType))
				{
					long flag = LabelEditActivationEditor.ToBits(flagValue, underlyingType);

					// Only single-bit values; zero, composites and aliases of a listed bit are skipped.
					if (flag == 0 || (flag & (flag - 1)) != 0 || flags.Contains(flag))
					{
						continue;
					}

					flags.Add(flag);
					listBox.Items.Add(flagValue, (current & flag) == flag);
				}

				listBox.Height = Math.Max(1, listBox.Items.Count) * listBox.ItemHeight + 4;

				editorService.DropDownControl(listBox);

				long result = 0;

				foreach (object checkedValue in listBox.CheckedItems)
				{
					result |= LabelEditActivationEditor.ToBits(checkedValue, underlyingType);
				}

				return Enum.ToObject(enumType, result);
			}
		}

		// Bit pattern of an enum value, masked to the width of its underlying type so that
		// negative values (e.g. DragDropEffects.Scroll) count as a single bit.
		private static long ToBits(object value, Type underlyingType)
		{
			long bits = Type.GetTypeCode(underlyingType) == TypeCode.UInt64
				? unchecked((long)Convert.ToUInt64(value))
				: Convert.ToInt64(value);

			int size = Marshal.SizeOf(underlyingType);

			return size < 8 ? bits & ((1L << (size * 8)) - 1) : bits;
		}
	}
}
