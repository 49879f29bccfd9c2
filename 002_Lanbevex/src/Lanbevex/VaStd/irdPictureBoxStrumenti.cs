using System;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Strumenti che irdImageBox può attivare sull'immagine.
    /// </summary>
    public enum irdPictureBoxStrumenti { Nessuno, Maschera, PrelevaColore, Ellisse }

    /// <summary>
    /// Stati dello strumento attivo; Fermo e Avviato vengono prima degli stati di lavoro.
    /// </summary>
    public enum irdPictureBoxStatiStrumento { Fermo, Avviato, Trascinamento, ModificaX, ModificaY, Completo }

    /// <summary>
    /// Stato del mouse sulle barre di regolazione.
    /// </summary>
    public enum StatoMouse { Normale, Premuto, Trascinamento }

    /// <summary>
    /// Carries the tool state that irdImageBox has just entered.
    /// </summary>
    public class StatoStrumentoChangedEventArgs : EventArgs
    {
        private irdPictureBoxStatiStrumento statoStrumento;

        public StatoStrumentoChangedEventArgs(irdPictureBoxStatiStrumento StatoStrumento)
        {
            statoStrumento = StatoStrumento;
        }

        public irdPictureBoxStatiStrumento StatoStrumento
        {
            get
            {
                return statoStrumento;
            }
        }
    }

    /// <summary>
    /// Carries the percentage of the tube count done so far.
    /// </summary>
    public class AdvancedStepEventArgs : EventArgs
    {
        private uint percentualeAvanzamento;

        public AdvancedStepEventArgs(uint PercentualeAvanzamento)
        {
            percentualeAvanzamento = PercentualeAvanzamento;
        }

        public uint PercentualeAvanzamento
        {
            get
            {
                return percentualeAvanzamento;
            }
        }
    }
}
