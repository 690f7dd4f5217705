/*
 * Disposable engine service storing values by module name and key, optionally with an integer
 * index and a custom ISerializer<T>; the four Save overloads and four Restore overloads match one
 * to one on these options.
 */
using System;

namespace Infragistics.Reports.Engine
{
    public interface IReportStorage : IEngineService, IDisposable
    {
        /// <summary>
        /// Per-key on and off switches, queried with IsTurnedOn.
        /// </summary>
        void TurnOn(string key);
        void Turnoff(string key);
        bool IsTurnedOn(string key);
        void Save<T>(string moduleName, string key, T value);
        void Save<T>(string moduleName, string key, int index, T value);
        void Save<T>(string moduleName, string key, T value, ISerializer<T> serializer);
        void Save<T>(string moduleName, string key, int index, T value, ISerializer<T> serializer);

	    T Restore<T>(string moduleName, string key);
        T Restore<T>(string moduleName, string key, int index);
        T Restore<T>(string moduleName, string key, ISerializer<T> serializer);
        T Restore<T>(string moduleName, string key, int index, ISerializer<T> serializer);
        

        /// <summary>
        /// Clears the current session directly; the Action below handles expired sessions.
        /// </summary>
        void CleanupCurrentSession();
        Action CleanupExpiredSessionsAction { get; }
    }
}
