using System;

namespace DraveFen.DorveLia
{
    public partial class UpdateControl
    {
        // Timer handlers bound by StartRecover / StartUpdate / StartUpdateNoWait: show each
        // device's RenreTor progress; the run is finished when no device is still in progress.
        void RecoverTick(object sender, EventArgs e) => ProgressTick(true);

        void UpdateTick(object sender, EventArgs e) => ProgressTick(true);

        void UpdateNoWaitTick(object sender, EventArgs e) => ProgressTick(false);

        void ProgressTick(bool setFinished)
        {
            RenreTor.PROGRESS[] states = RenreTor.Methods.GetProgress();
            bool running = false;
            for (int i = 0; i < states.Length; i++)
            {
                UpdateText(states[i], i);
                if (states[i] != RenreTor.PROGRESS.UPDATED && states[i] != RenreTor.PROGRESS.FAILURE && states[i] != RenreTor.PROGRESS.NOUPDATE
                    && states[i] != RenreTor.PROGRESS.RECOVERED && states[i] != RenreTor.PROGRESS.FAILED_SETTING_APPLICATION_MODE && states[i] != RenreTor.PROGRESS.NULL)
                    running = true;
            }
            if (!running)
            {
                progresstimer.Enabled = false;
                if (setFinished) Finished = true;
            }
        }
    }
}
