using System.Windows.Forms;

namespace DraveFen.DorveLia
{
	public partial class WizardForm : BaseForm
	{
		/// <summary>
		/// Holds the state for one device panel. Each method looks up its panel again as child
		/// number count of the scroll panel's control, so count must be a valid index into that
		/// child list every time a method runs.
		/// </summary>
		internal sealed class PageScrollContext
		{
			public WizardForm Owner;

			public int count;

			public InterfaceProduct product;

			internal void CanScrollUp()
			{
				Singletons.ConfigureControlEnabledWriter.Invoke(Singletons.ConfigureControlCaster.Cast(Singletons.ControlCollectionAt.GetControls(Singletons.ControlControlsGetter.GetChildren(Singletons.ScrollPanelAccessor.GetPanelControl(Owner.InterfaceScrollPanel)), count)), Singletons.ConstantTable.GetEnumValue(202844) != 0);
			}

			internal void CanScrollDown()
			{
				Singletons.ConfigureControlSelectedSetter.Invoke(Singletons.ConfigureControlCaster.Cast(Singletons.ControlCollectionAt.GetControls(Singletons.ControlControlsGetter.GetChildren(Singletons.ScrollPanelAccessor.GetPanelControl(Owner.InterfaceScrollPanel)), count)), Singletons.ConstantTable.GetEnumValue(202848) != 0);
			}

			internal void ShowProduct()
			{
				Singletons.ConfigureControlLoggerTextSetter.Invoke(Singletons.ConfigureControlCaster.Cast(Singletons.ControlCollectionAt.GetControls(Singletons.ControlControlsGetter.GetChildren(Singletons.ScrollPanelAccessor.GetPanelControl(Owner.InterfaceScrollPanel)), count)), Singletons.InterfaceProductSerialNumberReader.Invoke(product));
			}

			internal void UpdateLayout()
			{
				Singletons.ConfigureControlStart.Invoke(Singletons.ConfigureControlCaster.Cast(Singletons.ControlCollectionAt.GetControls(Singletons.ControlControlsGetter.GetChildren(Singletons.ScrollPanelAccessor.GetPanelControl(Owner.InterfaceScrollPanel)), count)));
			}

			internal void RefreshPanel()
			{
				Singletons.ConfigureControlStop.Invoke(Singletons.ConfigureControlCaster.Cast(Singletons.ControlCollectionAt.GetControls(Singletons.ControlControlsGetter.GetChildren(Singletons.ScrollPanelAccessor.GetPanelControl(Owner.InterfaceScrollPanel)), count)));
			}
		}

		internal sealed class DialogStep
		{
			public DialogResult result;

			public WizardForm.PageScrollContext Context;

			public DialogStep()
			{
			}

			internal void RunDialog()
			{
				// Context must be assigned before this runs. The dialog's outcome is kept in
				// result.
				result = Singletons.WizardFormShowDownloadStop.Invoke(Context.Owner);
			}
		}

		internal sealed class ProductValidationStep
		{
			public bool result;

			public WizardForm.PageScrollContext Context;

			public ProductValidationStep()
			{
			}

			internal void ValidateProduct()
			{
				// Context and its product must both be set before this runs. The outcome can only
				// be read back through result.
				result = Singletons.WizardFormDownloadPassword.Invoke(Context.Owner, Context.product.ProductInfo);
			}
		}
	}
}
