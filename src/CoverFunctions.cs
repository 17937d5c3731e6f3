/*
 * Drives a device cover through "CC" commands sent with MainClass.GlobalF.SendCommand and mirrors
 * its state on the form's cover controls. A button click sends the target held in nextCoverState
 * and disables and unhooks the button. A timer then polls the state until the target arrives or
 * the tick budget runs out. After that the button is re-hooked, and UpdateNextCoverStateAndTexts
 * flips the target for the next click. CoverTest reuses the same timer to drive the cover back and
 * forth while measurement is stopped.
 */
using System;
using System.Linq;


namespace HeliosControlApplication
{
    public class CoverFunctions
    {
        // cover state machine states:
        public enum CoverState
        {
            Open,
            Closed,
            InMotion,
            Error,
            NotSupport,
            Unknown
        }

        #region Variables
        /// <summary>
        /// Form that owns the cover controls, the step mode text box, the command channel and the
        /// results log; it must be non-null, since the constructor hooks its button at once.
        /// </summary>
        private DeviceControlForm MainClass;
        public CoverState currentCoverState = CoverState.Unknown;
        public CoverState nextCoverState = CoverState.Unknown;
        public System.Windows.Forms.Timer TimerCheckCoverMotion = new System.Windows.Forms.Timer();
        /// <summary>
        /// Timeout budget; divided by the 500 ms poll interval it gives the tick count, 1000 / 500
        /// = 2 with the defaults.
        /// </summary>
        public int maxTimeForCoverMotion_ms = 1000;
        bool TestEn = false;
        /// <summary>
        /// Test-mode toggle that holds each arrival or timeout for one extra tick before the next
        /// command is sent.
        /// </summary>
        bool WaitOneStep = false;
        int timer_count = 0;
        #endregion Variables

        #region Constructor
        public CoverFunctions(DeviceControlForm MCLASS)
        {
            this.MainClass = MCLASS;
            MainClass.CoverControlButton.Click +=  CoverControlButton_Click;
            
        }
        #endregion Constructor

        #region Methods
        public bool CheckCoverSupport()
        {
            string rplString;
            bool supported = true;

            // A failed send keeps supported true, so the cover group stays visible when the device
            // does not answer.
            if (MainClass.GlobalF.SendCommand("CC", "", out rplString))
            {
                if (rplString.Contains("?NOT SUPPORTED")) { supported = false; }                   
            }
            MainClass.CoverGroupBox.Visible = supported;
            return supported;
        }
        public void UpdateNextCoverStateAndTexts(bool FirstTimeInStartApp)
        {
            
            // Unknown and NotSupport match no case, so the texts and nextCoverState stay as they
            // were.
            switch (currentCoverState)
            {
                case CoverState.Closed:
                    this.nextCoverState = CoverState.Open;                    
                    MainClass.CoverStateLabel.Text = "CLOSED";
                    MainClass.CoverControlButton.Text = "Open";
                    break;
                case CoverState.Open:
                    this.nextCoverState = CoverState.Closed;                    
                    MainClass.CoverStateLabel.Text = "OPEN";
                    MainClass.CoverControlButton.Text = "Close";
                    break;
                case CoverState.InMotion:
                    if (FirstTimeInStartApp)//user started application in the middle of cover motion. this state is error state.
                    {
                        this.nextCoverState = CoverState.Closed;
                        MainClass.CoverStateLabel.Text = "ERROR!";
                        MainClass.CoverStateLabel.ForeColor = System.Drawing.Color.Red;
                        MainClass.CoverControlButton.Text = "Close";
                    }
                    else
                    {                        
                        // While the cover is moving after start-up, nextCoverState is left alone,
                        // so the pending target is still what the timer waits for.
                        MainClass.CoverStateLabel.Text = "IN MOTION";                        
                    }
                    break;
                case CoverState.Error:
                    this.nextCoverState = CoverState.Closed;
                    MainClass.CoverStateLabel.Text = "ERROR!";
                    MainClass.CoverStateLabel.ForeColor = System.Drawing.Color.Red;
                    MainClass.CoverControlButton.Text = "Close";
                    break;
            }

        }
        public CoverState CheckCoverState()
        {
            string rplString = "";

            // The reply is matched by substring in the order 1, 2, 3, so a reply holding both "1"
            // and "2" reads as Closed; any other answered reply is Error, and a failed send is
            // Unknown.
            if (MainClass.GlobalF.SendCommand("CC", "", out rplString))
            {
                // Re-enabled on each answered query, so a group disabled by an earlier reply comes
                // back.
                MainClass.CoverGroupBox.Enabled = true;
                if (rplString.Contains("1"))
                {
                    return CoverState.Closed;
                }
                else if (rplString.Contains("2"))
                {
                    return CoverState.Open;
                }
                else if (rplString.Contains("3"))
                {
                    return CoverState.InMotion;
                }                
                else if (rplString.Contains("?NOT SUPPORTED"))
                {
                    MainClass.CoverGroupBox.Enabled = false;
                    MainClass.CoverGroupBox.Visible = false;
                    return CoverState.NotSupport;
                }
                else
                {
                    return CoverState.Error;
                }
            }
            else { return CoverState.Unknown; }
        }
        public void CoverControlProcedure()
        {
            // Unhooked first so a repeated call never attaches the tick handler twice; it is
            // hooked again only when the command succeeds.
            TimerCheckCoverMotion.Tick -= TimerCoverMotionTick;
            TimerCheckCoverMotion.Interval = 500;
            // Resetting the interval to 500 here also ends the 10 ms test pace after the first
            // test command.
            timer_count = maxTimeForCoverMotion_ms / TimerCheckCoverMotion.Interval;
            this.currentCoverState = CheckCoverState();        
            // Only Closed and Open map to a value; any other target sends "0".
            string SendValString = "0";
            switch (nextCoverState)
            {
                case CoverState.Closed:
                    SendValString = "1";
                    break;
                case CoverState.Open:
                    SendValString = "2";
                    break;
            }
            // The command is "CC", the value and the step mode text, e.g. "CC 2 4" for Open with
            // step text "4". If the send fails, the button stays active and no polling starts; in
            // test mode the tick handler stays unhooked, which ends the cycle.
            if (MainClass.GlobalF.SendCommand("CC " + SendValString + " " + MainClass.StepModeTextBox.Text, "*"))
            {
                MainClass.CoverStateLabel.ForeColor = System.Drawing.Color.White;
                MainClass.CoverControlButton.Enabled = false;
                MainClass.CoverControlButton.Click -= CoverControlButton_Click;
                TimerCheckCoverMotion.Enabled = true;                                
                TimerCheckCoverMotion.Tick += TimerCoverMotionTick;
            }
        }
        public void CoverControlButton_Click(Object sender, EventArgs e)
        {
            CoverControlProcedure();
        }
        private void TestCoverSM()
        {
            // The message is built on every test tick but written only on Error or timeout.
            string  errstr = General.DateTimeString(true, true, ".") + ",Error:Current Cover St.: " + currentCoverState;
            if (currentCoverState == CoverState.Error)
            {
                if (MainClass.ResultsLogFile != null) { try { MainClass.ResultsLogFile.Write(errstr); } catch { } };
                // An Error reading is treated like a timeout by zeroing the budget.
                timer_count = 0;
            }
            
            if (timer_count < 1 || nextCoverState == currentCoverState)//if times wen out or if state changed - next command
            {
                if (timer_count < 1)//times went out           
                {
                    if (MainClass.ResultsLogFile != null) {try { MainClass.ResultsLogFile.Write(errstr); } catch { } }; 
                }

                // The first qualifying tick only flips WaitOneStep; the next one reverses the
                // target and sends it, so commands go out on every second qualifying tick.
                if (WaitOneStep == true) //move the next state for testing
                {
                    nextCoverState = (nextCoverState == CoverState.Closed) ? CoverState.Open : CoverState.Closed;
                    CoverControlProcedure();
                    // CoverControlProcedure has just set the budget to 2, so each test move gets 4
                    // ticks of 500 ms.
                    timer_count *= 2;
                }
                WaitOneStep = !(WaitOneStep);
            }
            else
            {
                // The budget drains by one per tick while the target is not reached.
                timer_count--;
            }
        }
        private void TimerCoverMotionTick(Object sender, EventArgs e)
        {            
            currentCoverState = CheckCoverState();
            if (TestEn)
            {
                TestCoverSM();
            }
            else
            {
                // Post-decrement compares the old value, so with a count of 2 the timeout is
                // reached on the fourth tick, when the value before decrementing is -1.
                // A matching state is checked first, so the count is not decremented on the tick
                // that sees the arrival.
                if (nextCoverState == currentCoverState || (timer_count--) < 0)// state changed or stoped waiting
                {
                    MainClass.CoverStateLabel.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
                    MainClass.CoverControlButton.Enabled = true;
                    TimerCheckCoverMotion.Enabled = false;
                    TimerCheckCoverMotion.Tick -= TimerCoverMotionTick;
                    // Re-hooked here, paired with the unhook made when the command was sent; it is
                    // unhooked first in case no command was sent, so it is never attached twice.
                    MainClass.CoverControlButton.Click -= CoverControlButton_Click;
                    MainClass.CoverControlButton.Click += CoverControlButton_Click;//to prevent continuous button pressing
                    // A negative budget shows ERROR in red and returns, skipping the text update
                    // so the error stays on screen.
                    if (timer_count < 0)
                    {
                        timer_count = 0;
                        MainClass.CoverStateLabel.Text = "ERROR!";
                        MainClass.CoverStateLabel.ForeColor = System.Drawing.Color.Red;
                        return;
                    }
                }
                // Runs on every normal tick, so mid-motion the label shows IN MOTION; after
                // arrival, the Open or Closed reading flips nextCoverState for the next click.
                UpdateNextCoverStateAndTexts(false);
            }          
        }
        public void StopMotionEvent()
        {
            // Stops the timer too, so the once-a-second poll updates the texts again.
            TimerCheckCoverMotion.Tick -= TimerCoverMotionTick;
            // Leaves the button as it is; it is neither re-enabled nor re-hooked here.
            TimerCheckCoverMotion.Enabled = false;
        }
        /// <summary>
        /// Toggles test mode; starting it runs the timer at 10 ms with measurement stopped.
        /// </summary>
        public void CoverTest()
        {
            if (TestEn == false)
            {
                TestEn = true;
                WaitOneStep = false;
                TimerCheckCoverMotion.Tick -= TimerCoverMotionTick;
                TimerCheckCoverMotion.Interval = 10;                
                TimerCheckCoverMotion.Enabled = true;                
                TimerCheckCoverMotion.Tick += TimerCoverMotionTick;
                MainClass.StopMeasurement();
            }
            else//Stop test
            {
                // Stopping leaves the timer running, so the following ticks take the normal branch
                // and finish as they would for a button press.
                TestEn = false;
                MainClass.StartMeasurement();
            }



        }
        #endregion  Methods
    }
}
