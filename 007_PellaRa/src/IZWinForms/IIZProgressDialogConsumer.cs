using System;

namespace IZWinForms
{
    /// <summary>
    /// State of a long running job, handed to a progress display.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int _nMinimum, int _nMaximum, int _nStep, int _nPosition, string _strText)
        {
            Minimum = _nMinimum;
            Maximum = _nMaximum;
            Step = _nStep;
            Position = _nPosition;
            Text = _strText;
        }

        public int Minimum { get; }

        public int Maximum { get; }

        public int Step { get; }

        public int Position { get; }

        public string Text { get; }
    }

    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

    /// <summary>
    /// A job that a progress dialog runs: the dialog starts it, shows its Started, Progress and
    /// Finished events, stops it on cancel and joins it at the end.
    /// </summary>
    public interface IIZProgressDialogConsumer
    {
        int Minimum { get; set; }

        int Maximum { get; set; }

        int Step { get; set; }

        int Position { get; }

        event ProgressEventHandler Started;

        event ProgressEventHandler Progress;

        event ProgressEventHandler Finished;

        void Start();

        void Stop();

        void Join();
    }
}
