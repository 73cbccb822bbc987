/*
 * Wraps a Windows Forms timer so that each tick calls one optional parameterless callback.
 * StartTimer stops the timer before it sets the new interval and starts again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NetToolKit
{
    [ToolboxItemAttribute(false)]
	public class NetTimerDelegate : Timer
	{      
		public delegate void NotifyTimerDelegate();
		public NotifyTimerDelegate callbackNotifyTimer = null;
		
		public NetTimerDelegate()
		{			
			base.Tick += new System.EventHandler(TimerEventProcessor);
		}
		
		public void StartTimer(int interval)
		{
			StopTimer();
			base.Interval = interval;
			base.Start();
		}

		public void StopTimer()
		{
			base.Stop();
		}
		
		private void TimerEventProcessor(Object sender,EventArgs e) 
		{			
			// A tick with no callback assigned does nothing.
			if(callbackNotifyTimer != null)
			{
				callbackNotifyTimer();
			}			
		}
	}
}
