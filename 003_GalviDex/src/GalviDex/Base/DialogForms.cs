/*
 * Declares the contracts for showing progress in dialog forms. A base indicator can be shown and
 * hidden, and it is initialised with a range before it is stepped. An extended indicator also
 * gives each step a description and, optionally, a message-box icon. The file also has an enum
 * naming these operations and a delegate that loads a data row into a bound entity.
 */
using System;
using System.Data;
using System.Windows.Forms;

using GalviDex.Controls;


namespace GalviDex.Base
{
    public enum ProgressIndicator_Operation : short { Init, Show, Hide, PerformStep }


    public interface IExtendedProgressIndicator : IProgressIndicator
    {
        void PerformStep(string stepDescription);

        void PerformStep(MessageBoxIcon stepMood,string stepDescription);

        void AnnounceStep(string stepDescription);

        void AnnounceStep(MessageBoxIcon stepMood,string stepDescription);

        void AnnounceStep(string stepDescription, params object[] args);

        void AnnounceStep(MessageBoxIcon stepMood,string stepDescription, params object[] args);
    }

    /// <summary>
    /// Rozhrani formu implementujíciho pouzivaní progress baru
    /// </summary>
    public interface IProgressIndicator : IDisposable
    {
        void Show();
        void Hide();
        void Init(int minValue, int maxValue, int step, int initValue);
        void Init(int maxValue);
        /// <summary>
        /// Callers that leave out the argument advance the indicator by one unit.
        /// </summary>
        void PerformStep(int stepSize=1);

        void SetText(string text);
        int Step { get; set; }
    }

    public delegate void LoadDataRow_Delegate(DataRow dr,WTDataBound entity);
}
