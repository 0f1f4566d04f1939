/*
 * Tests a TwoViewModel whose serial port is never opened, so sending and reading fail and each
 * failure must appear in ResponseLog as an "Error: " line. Each test builds a fresh model and
 * drives it through its public commands, or through reflection for the receive path. It then
 * checks ResponseLog, CommandText or CanExecute.
 */
namespace WinProyectECU.Tests {
    using System;
    using System.IO.Ports;
    using System.Linq;
    using System.Reflection;
    using WinProyectECU.ViewModels;
    using Xunit;

    /// <summary>
    /// TwoViewModel as TwoView creates it, with its serial port closed: Connect and Disconnect
    /// call MessageBox, which can't run here, so only what runs without WPF is reached.
    /// </summary>
    public class TwoViewModelTests
    {
        [Fact]
        public void SendEchoesTheCommandThenTheErrorAndEmptiesTheCommandLine()
        {
            var model = new TwoViewModel();
            model.CommandText = "RPM?";

            // This runs even though SendCommand reports it cannot execute on a closed port,
            // because RelayCommand.Execute calls its action without consulting the predicate.
            model.SendCommand.Execute(null);

            var lines = model.ResponseLog.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("RPM?", lines[0]);
            Assert.StartsWith("Error: ", lines[1]);
            // Three pieces are "RPM?", the error text, and an empty string after the final
            // newline, so each log entry ends with a line break.
            Assert.Equal(3, lines.Length);
            Assert.Equal("", model.CommandText);
        }

        [Fact]
        public void SendWithAnEmptyCommandAddsNothingToTheLog()
        {
            var model = new TwoViewModel();
            model.CommandText = "";

            model.SendCommand.Execute(null);

            // An empty command writes neither an echo nor an error, so the log stays empty.
            Assert.Equal("", model.ResponseLog);
        }

        [Fact]
        public void ClearLogEmptiesTheLog()
        {
            var model = new TwoViewModel();
            model.CommandText = "RPM?";
            model.SendCommand.Execute(null);

            model.ClearLogCommand.Execute(null);

            Assert.Equal("", model.ResponseLog);
        }

        [Fact]
        public void AReplyReadThatFailsOnTheClosedPortIsLoggedNotThrown()
        {
            var model = new TwoViewModel();
            // The DataReceived handler, reached by its signature: it reads from the port after a
            // disconnect has closed it.
            var received = typeof(TwoViewModel).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.GetParameters().Select(p => p.ParameterType)
                    .SequenceEqual(new[] { typeof(object), typeof(SerialDataReceivedEventArgs) }));

            // If the handler threw, Invoke would wrap the exception in a TargetInvocationException
            // and the test would fail, so the assertion only passes when the error is logged.
            received.Invoke(model, new object[] { null, null });

            Assert.StartsWith("Error: ", model.ResponseLog);
        }

        [Fact]
        public void WhileThePortIsClosedOnlyConnectCanExecute()
        {
            var model = new TwoViewModel();

            Assert.True(model.ConnectCommand.CanExecute(null));
            Assert.False(model.DisconnectCommand.CanExecute(null));
            Assert.False(model.SendCommand.CanExecute(null));
        }
    }
}
