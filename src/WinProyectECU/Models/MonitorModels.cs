/*
 * Two plain records, each pairing a DateTime with one double reading named PSI or PWM.
 */
namespace WinProyectECU.Models {
    using System;

    public class MonitorDataPSI
    {
        public DateTime Date { get; set; }
        public double PSI { get; set; }
    }
    public class MonitorDataPWM
    {
        public DateTime Date { get; set; }
        public double PWM { get; set; }
    }
}
