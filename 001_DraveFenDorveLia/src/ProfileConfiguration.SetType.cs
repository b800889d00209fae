/*
 * Sets the form's configuration type byte from the connected device model and stops the animation
 * on one control inside the interface scroll panel. SetType compares the model, cast to int,
 * against values read from ConstantTable and stores a matching value in the configtype field,
 * which other members of this partial form read. StopProgressBar walks from the scroll panel to
 * its child controls, picks one by position and ends its animation.
 */
using DraveFen.SDK.DraveFenIO;
using Singletons;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
	public partial class ProfileConfiguration : BaseForm
    {

        /// <summary>
        /// Maps a device model to the configtype code. The checks are separate ifs, not an else-if
        /// chain, so every one runs. When two lookups give the same model value, the later
        /// assignment wins. A real model that matches no comparison leaves configtype at whatever
        /// value it held before the call.
        /// </summary>
        private void SetType(DEVICE_TYPE Model)
		{
			// DEVICE_NONE skips every comparison and takes the else branch, which sets its own
			// code.
			if (Model != DEVICE_TYPE.DEVICE_NONE)
			{
				// For example, a model equal to the value returned for 95368 or for 95372 sets
				// configtype to the value returned for 95376, narrowed to a byte.
				if ((int)Model == ConstantTable.GetEnumValue(95368) || (int)Model == ConstantTable.GetEnumValue(95372))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95376);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95380) || (int)Model == ConstantTable.GetEnumValue(95384))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95388);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95392))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95396);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95400))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95404);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95408))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95412);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95416))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95420);
				}
				// These four models all share one configuration code.
				if ((int)Model == ConstantTable.GetEnumValue(95424) || (int)Model == ConstantTable.GetEnumValue(95428) || (int)Model == ConstantTable.GetEnumValue(95432) || (int)Model == ConstantTable.GetEnumValue(95436))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95440);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95444))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95448);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95452))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95456);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95460))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95464);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95468))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95472);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95476))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95480);
				}
				// These four models also share a single code, in the same way as the earlier group
				// of four.
				if ((int)Model == ConstantTable.GetEnumValue(95484) || (int)Model == ConstantTable.GetEnumValue(95488) || (int)Model == ConstantTable.GetEnumValue(95492) || (int)Model == ConstantTable.GetEnumValue(95496))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95500);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95504) || (int)Model == ConstantTable.GetEnumValue(95508))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95512);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95516))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95520);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95524))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95528);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95532) || (int)Model == ConstantTable.GetEnumValue(95536))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95540);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95544) || (int)Model == ConstantTable.GetEnumValue(95548))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95552);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95556))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95560);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95564))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95568);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95572) || (int)Model == ConstantTable.GetEnumValue(95576))
				{
					if ((int)Model != ConstantTable.GetEnumValue(95580))
					{
						this.configtype = (byte)ConstantTable.GetEnumValue(95584);
					}
				}
				if ((int)Model == ConstantTable.GetEnumValue(95588) || (int)Model == ConstantTable.GetEnumValue(95592))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95596);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95600))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95604);
				}
				if ((int)Model == ConstantTable.GetEnumValue(95608))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95612);
				}
				// This is the final mapping, so models matched here are not overwritten by any
				// later check.
				if ((int)Model == ConstantTable.GetEnumValue(95616) || (int)Model == ConstantTable.GetEnumValue(95620))
				{
					this.configtype = (byte)ConstantTable.GetEnumValue(95624);
					return;
				}
			}
			else
			{
				// A model of DEVICE_NONE still overwrites configtype with a fixed code, so the
				// field never keeps a stale value for this case.
				this.configtype = (byte)ConstantTable.GetEnumValue(95628);
			}
		}

        /// <summary>
        /// ControlPosition is an index into the children of the scroll panel's inner panel.
        /// </summary>
        private void StopProgressBar(int ControlPosition)
        {
            // The path runs from the scroll panel to its panel control, then to that control's
            // children, then to the child at ControlPosition. That child is cast to the type that
            // can stop an animation, and its animation is stopped.
            ConfigureControlStop.StopAnimation(ConfigureControlCaster.Cast(ControlCollectionAt.GetControls(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(this.InterfaceScrollPanel)), ControlPosition)));
        }
    }
}
