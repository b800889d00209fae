/*
 * A Telerik form shown while a download runs. The constructor sets the thread's cultures, builds
 * the controls and may make the form taller. It then stores the attached interface, a close
 * delegate and the starting values from the constant table, and attaches the interface last.
 * ShowDownloadStop asks the user through a modal decision box built from resource strings, then
 * disposes that box.
 */
using DraveFen.CustomControls;

namespace DraveFen.DorveLia;

internal sealed partial class Downloader : Telerik.WinControls.UI.RadForm
{

	internal AttachedInterface activeinterface;
	private DraveFen.SDK.DraveFenIO.ProductInfo loggerinfo;
	private int closedelay;
	internal CloseFormDelegate CloseDelegate;
	internal bool DownLoadComplete;
	internal int PasswordResult;
	internal int Time;
	internal int CenterLeft;
	internal int CenterTop;
	private System.ComponentModel.IContainer components;
	internal Downloader(AttachedInterface ActiveInterface)
	{
		// The cultures are set before the components are built, so any localized text loaded while
		// they are built uses these cultures.
		Singletons.CultureSetter.Apply(Singletons.CurrentThreadGetter.Current(), InternalConstants.Culture);
		Singletons.ThreadCurrentUICultureSetter.Apply(Singletons.CurrentThreadGetter.Current(), InternalConstants.WindowsCulture);
		Singletons.DownloaderInitializeComponent.Initialize(this);
		// The form grows by a scaled amount when the primary screen's working-area height is under
		// a threshold, or when the online status check returns false.
		if (Singletons.RectangleHeightGetter.Parse(Singletons.ScreenWorkingAreaGetter.Get(Singletons.ScreenPrimaryScreenGetter.Get())) < Singletons.ConstantTable.GetEnumValue(148900) || !Singletons.FleetFormOnlineStatus.Check())
		{
			Singletons.ControlHeightSetter.Apply(this, Singletons.ControlHeightGetter.Get(this) + (int)(Singletons.ConstantTable.GetScaledInt(148904) * MainForm.ScaleValue));
		}
		this.activeinterface = ActiveInterface;
		this.CloseDelegate = new CloseFormDelegate(this.CloseForm);
		this.loggerinfo = new DraveFen.SDK.DraveFenIO.ProductInfo();
		this.PasswordResult = Singletons.ConstantTable.GetEnumValue(148908);
		this.closedelay = Singletons.ConstantTable.GetEnumValue(148912);
		this.DownLoadComplete = Singletons.ConstantTable.GetEnumValue(148916) != 0;
		// The attach step runs after every field is set, so it sees the finished initial state.
		Singletons.DownloaderCheckInterface.Attach(this, ActiveInterface);
	}
	
	
	internal System.Windows.Forms.DialogResult ShowDownloadStop() {
		DecisionBox decisionBox = 
			Singletons.DecisionBoxFactory.Create2(
				Singletons.StringFunctionsWrapText.ShowDialog(
					Singletons.ResourceManagerGetString.GetResource(
						InternalConstants.ResM,
						Singletons.StringResources.GetString(151343)
					),
					Singletons.StringResources.GetString(509),
					Singletons.ConstantTable.GetEnumValue(146864) != 0
				),
				Singletons.ResourceManagerGetString.GetResource(
					InternalConstants.ResM,
					Singletons.StringResources.GetString(42003)
				),
				(Telerik.WinControls.RadMessageIcon)Singletons.ConstantTable.GetEnumValue(146868),
				Singletons.ConstantTable.GetEnumValue(146872) != 0,
				Singletons.ConstantTable.GetEnumValue(146876) != 0,
				Singletons.ConstantTable.GetEnumValue(146880)
			)
		;
		// The finally block disposes the box whether the modal call returns or throws.
		try {
			Singletons.FormTopMostSetter.Apply(
				decisionBox,
				Singletons.ConstantTable.GetEnumValue(146884) != 0
			);
			// The form is the dialog's owner, and the user's DialogResult is returned to the
			// caller.
			return Singletons.FormShowDialogWithOwner.Show(decisionBox, this);
		} finally {
			if (decisionBox != null) {
				Singletons.DisposableObjectDispose.DisposeEnumerator(decisionBox);
			}
		}
	}
	
}
