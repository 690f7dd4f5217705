/*
 * A base class for view models. It provides property-change notification, error logging to
 * SafeConfigMan.ERROR_LOG, wait-cursor wrappers, dialog helpers, and one REST connection shared by
 * every subclass. InitConnection stores a static RestConnection and the user name. Post, Post2 and
 * SilentPost then send requests through PostWithStatistic, which adds byte counts and an up/down
 * status to NAVM.Instance.ToServerStatisticVM. The three posting methods differ only in how a
 * failure reaches the caller.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.IO;
using System.Net;

namespace SYSALIN.NA5.UI
{
    public class VMBase: INotifyPropertyChanged
    {
        protected const string XML_WRAPPER_FOR_ARRAY = "_xml_wrapper_for_array_";

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropetyChanged(string name)
        {
            // With no subscribers the event is null, so the null check is needed before raising
            // it.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #region Safe_Action
        /// <summary>
        /// Appends an entry made of the timestamp, the title and the message. Any failure to write
        /// is swallowed, so logging never throws into the caller.
        /// </summary>
        protected void LogError(string message, string title = null)
        {
            try
            {
                string log = String.Format("[{0}] {1}\n{2}\n", DateTime.Now.ToString(), title, message);
                File.AppendAllText(SafeConfigMan.ERROR_LOG, log);
            }
            catch  
            {
            }
        }

        /// <summary>
        /// If writing fails, this falls back to the string overload, which swallows its own
        /// failure, so the fallback cannot recurse further.
        /// </summary>
        protected void LogError(XmlNode errorNode)
        {
            try
            {
                string log = String.Format("[{0}]\n{1}", DateTime.Now.ToString(), errorNode.InnerXml);
                File.AppendAllText(SafeConfigMan.ERROR_LOG, log);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "logging error failed");
            }
        }

        protected void LogError(Exception exception)
        {
            try
            {
                string log = String.Format("[{0} {1}\n{2}", DateTime.Now.ToString(), exception.Message, exception.StackTrace);
                File.AppendAllText(SafeConfigMan.ERROR_LOG, log);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "logging error failed");
            }
        }

        /// <summary>
        /// Runs the action and sends any exception to the log instead of the caller, so the caller
        /// gets no sign that the action failed.
        /// </summary>
        protected void Safe_Action(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }
        protected void WaitAction(Action action)
        {
            try
            {
                // The cursor is changed only when an application and a main window exist, so this
                // also runs when there is no window yet.
                if (Application.Current != null && Application.Current.MainWindow != null)
                    Application.Current.MainWindow.Cursor = Cursors.Wait;
                action();
                if (Application.Current != null && Application.Current.MainWindow != null)
                    Application.Current.MainWindow.Cursor = Cursors.Arrow;

            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Unlike WaitAction, an exception from func is not caught here and goes to the caller.
        /// </summary>
        protected bool WaitFunction(Func<bool> func)
        {
            if (Application.Current != null && Application.Current.MainWindow != null)
                Application.Current.MainWindow.Cursor = Cursors.Wait;
            var result = func();
            if (Application.Current != null && Application.Current.MainWindow != null)
                Application.Current.MainWindow.Cursor = Cursors.Arrow;
            return result;
        }

        protected string WaitFunction(Func<string> func)
        {
            if (Application.Current != null && Application.Current.MainWindow != null)
                Application.Current.MainWindow.Cursor = Cursors.Wait;
            var result = func();
            if (Application.Current != null && Application.Current.MainWindow != null)
                Application.Current.MainWindow.Cursor = Cursors.Arrow;
            return result;
        }

        protected void RunOnUIThread(Action action)
        {
            if (Application.Current != null && Application.Current.Dispatcher != null)
            {
                // BeginInvoke queues the action and returns at once. When there is no application
                // or dispatcher, the action is silently dropped.
                Application.Current.Dispatcher.BeginInvoke(action);
            }
        }

        private void ShowError(XmlNode errorNode)
        {
            // Runs on the dispatcher, so the error dialog can be requested from any thread. The
            // method returns before the dialog is shown.
            RunOnUIThread(()=>{
                var errorDialog = new ErrorDialog(errorNode);
                errorDialog.ShowDialog();
            });
        }

        protected void ShowError(string message, string title = null)
        {

            MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        protected void ShowMessage(string message, string title = null)
        {
            MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        protected void Shutdown()
        {
            if (Application.Current != null) Application.Current.Shutdown();
        }
        #endregion

        #region rest methods
        /// <summary>
        /// Static, so every view model posts through the connection set by the last InitConnection
        /// call.
        /// </summary>
        private static RestConnection _restConnection;
        protected static string CurrentUserName { get; private set; }
        protected void InitConnection(string host, int port, string user, string password)
        {
            _restConnection = new RestConnection(host, port, user, password, false);
            CurrentUserName = user;
        }
        /// <summary>
        /// Returns the body only for HTTP 200. It returns null when there is no connection, for any
        /// other status code, or when an exception is thrown, and it shows nothing to the user.
        /// </summary>
        protected string SilentPost(string method, params string[] parameters)
        {
            if (_restConnection == null) return null;

            try
            {
                HttpClientResponse resp = PostWithStatistic(method, parameters);
                if (resp.Code == HttpStatusCode.OK) return resp.Body;
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private HttpClientResponse PostWithStatistic(string method, params string[] parameters)
        {
            HttpClientResponse resp = _restConnection.Post(method, parameters);
            NAVM.Instance.ToServerStatisticVM.SendBytes += resp.SendBytes;
            NAVM.Instance.ToServerStatisticVM.RecBytes += resp.RecBytes;

            // A 400 still counts as "up" because the server answered. Any other non-200 code marks
            // the server "down". The byte counters are updated before this check for every
            // response.
            if ((resp.Code == HttpStatusCode.OK) || (resp.Code == HttpStatusCode.BadRequest))
            {
                NAVM.Instance.ToServerStatisticVM.ToServer = "up";
            }
            else
            {
                NAVM.Instance.ToServerStatisticVM.ToServer = "down";                
            }

            return resp;
        }

        /// <summary>
        /// Reports failures to the user itself and returns null. A 400 body is shown in the XML
        /// error dialog, while any other status code or exception goes to a message box.
        /// </summary>
        protected string Post(string method, params string[] parameters)
        {
            if (_restConnection == null) 
            {
                ShowError("Connection to server has not been initialized", "Connection");
                Shutdown();                
            }

            try
            {
                HttpClientResponse resp = PostWithStatistic(method, parameters);
                if (resp.Code == HttpStatusCode.OK) return resp.Body;
                if (resp.Code == HttpStatusCode.BadRequest)
                {
                    string respBody = resp.Body;
                    // The listed words are removed from the server's error text before it is
                    // displayed.
                    if (!String.IsNullOrEmpty(respBody)) respBody = respBody.Replace("nessus", "").Replace("Nessus", "");
                    XmlNode errorNode = new XmlDocument().AddChildNode("error");
                    // Setting InnerXml parses the body as XML. A body that is not well-formed
                    // throws, and the catch below then shows the parse message.
                    errorNode.InnerXml = respBody;
                    ShowError(errorNode);
                    return null;
                }

                ShowError("Server response code : " + resp.Code.ToString(), "POST:" + method);
                return null;
            }
            catch (Exception ex)
            {
                ShowError(ex.Message, "POST:" + method);
                return null;
            }
        }

        /// <summary>
        /// Unlike Post, this shows nothing for a failed request. Both a 400 and any other non-200
        /// code become exceptions for the caller to handle.
        /// </summary>
        protected string Post2(string method, params string[] parameters)
        {
            if (_restConnection == null)
            {
                ShowError("Connection to server has not been initialized", "Connection");
                Shutdown();
            }

            try
            {
                HttpClientResponse resp = PostWithStatistic(method, parameters);
                if (resp.Code == HttpStatusCode.OK) return resp.Body;
                if (resp.Code == HttpStatusCode.BadRequest)
                {
                    throw new Exception("Bad Request");
                }

                throw new Exception("Error Code : " + resp.Code.ToString());
            }
            catch (Exception ex)
            {
                throw ex;                
            }
        }
        #endregion
    }
}
