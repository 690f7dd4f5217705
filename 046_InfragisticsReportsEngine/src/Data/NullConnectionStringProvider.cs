/*
 * Viewer-mode connection string service that resolves nothing: every request returns null. A
 * lazily created shared instance is offered through a lock-guarded property, next to the public
 * constructor used for composition.
 */
using System.ComponentModel.Composition;
using Infragistics.Reports.Engine;


namespace Infragistics.Reports.Engine.Data
{
    [EngineService( typeof( IConnectionStringProvider ), EngineMode.Viewer )]
    internal sealed class NullConnectionStringProvider : IConnectionStringProvider, IEngineService
    {
        private static readonly object Padlock = new object();
        private static NullConnectionStringProvider _instance;

        [ImportingConstructor]
        public NullConnectionStringProvider()
        {
        }

        internal static NullConnectionStringProvider Instance
        {
            get
            {
                lock ( Padlock )
                {
                    // The lock keeps first-access creation to one instance when several threads
                    // read Instance at the same time.
                    return _instance ?? ( _instance = new NullConnectionStringProvider() );
                }
            }
        }
       
        #region Base overrides
        public ConnectionStringData GetConnectionString( string connectionString, ConnectionLocation location )
        {
            // Ignores both arguments.
            return null;
        }
        #endregion
    }
}
