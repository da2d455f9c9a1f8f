/*
 * Loads an optional custom-event assembly from a fixed "Shared Assemblies" folder under the common
 * application data directory, and exposes the identifier it declares. Load finds a known type by
 * reflection and calls its static Initialize with the event bus cross-reference table. It then
 * reads the CustAssemblyID constant, and only then caches the assembly and hooks AssemblyResolve
 * so later requests for that assembly are answered from the cache. All state is static, so
 * GetCustomEventsUID returns an empty string until a Load succeeds. Failures are logged through
 * the optional logger and make Load return false.
 */
using System;
using System.IO;
using System.Reflection;
using WAIASEventBusFoundation;
using CalvoLix;

namespace GalleVex {
    public class CustomEventsAssmLoader {
        public static string GetCustomEventsUID() {
            return _customMessageUID;
        }
        
        /// <summary>
        /// Returns true on success, or at once if an assembly is already cached. Returns false if
        /// the file is absent or any reflection step fails. The logger is replaced only after the
        /// guard, so a repeat call keeps the first logger.
        /// </summary>
        public static bool Load( Logger logger = null ) {
            int stepsDone = 0;
            Assembly	assembly = null;

            // _customMessageAssembly is set only at the very end, so an attempt that failed
            // earlier can be retried by calling Load again.
            if ( _customMessageAssembly != null ) {
                AppendToLogger( LoggerEntryType.Warning , "Multiple attempts to load custom events assembly attempted." );
                return true;
            }

            _logger = logger;
            _domain = AppDomain.CurrentDomain;

            _customMessagePath = Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData )
                                + @"\WAI\Automation Server System\Shared Assemblies";
            _customMessagePath = Path.Combine( _customMessagePath , @"WAIASCustomEventFoundation.dll" );

            if ( _customMessagePath == "" ) {
                AppendToLogger( LoggerEntryType.Information , "No custom messages defined for current system." );
                return false;
            }
            if ( File.Exists( _customMessagePath ) == false ) {
                AppendToLogger( LoggerEntryType.Information , "No custom messages defined for current system." );
                return false;
            }
            AppendToLogger( LoggerEntryType.Information , "Loading custom message assembly : '" + _customMessagePath + "'" );
            try {
                assembly = Assembly.LoadFrom( _customMessagePath );
            } catch (Exception ex) {
                AppendToLogger( LoggerEntryType.Error , "Unable to load custom message assmbly in system : " + ex.Message );
                _customMessagePath = "";
                return false;
            }

            // A missing type makes Load return false without writing a log entry.
            _customMessageTypeType = assembly.GetType( "WAIASCustomEventFoundation.ASCustomEventMessageType" );
            if ( _customMessageTypeType == null ) {
                return false;
            }

            try {
                _customMsgIDInvk = _customMessageTypeType.GetField( "CustAssemblyID" );
                _customMsgInitInvk = _customMessageTypeType.GetMethod( "Initialize" );
            } catch (Exception ex) {
                AppendToLogger( LoggerEntryType.Error , "Unable to reference custom message assembly : " + ex.Message );
                _customMessageTypeType = null;
                _customMsgIDInvk = null;
                _customMsgInitInvk = null;
                return false;
            }

            // GetField and GetMethod return null rather than throwing when a member is absent, so
            // this check is what catches a type lacking either member.
            if ( _customMsgIDInvk == null || _customMsgInitInvk == null ) {
                AppendToLogger( LoggerEntryType.Error , "Unable to reference custom message assembly - Invalid configuration" );
                _customMessageTypeType = null;
                _customMsgIDInvk = null;
                _customMsgInitInvk = null;
                return false;
            }

            try {
                // The null target means Initialize must be static, and it receives EventXRef as
                // its single argument.
                _customMsgInitInvk.Invoke( null , new object[] {
                    WAIASEventBusFoundation.GenericEventMessageType.EventXRef
                } );
                stepsDone++;
            } catch (Exception ex) {
                AppendToLogger( LoggerEntryType.Error , "Unable to initialize custom message assembly : " + ex.Message );
                _customMessageTypeType = null;
                _customMsgIDInvk = null;
                _customMsgInitInvk = null;
                return false;
            }

            try {
                // GetRawConstantValue throws unless the field is a const (literal) field, and that
                // failure lands in the catch below.
                _customMessageUID = _customMsgIDInvk.GetRawConstantValue().ToString();
                stepsDone++;
            } catch (Exception ex) {
                AppendToLogger( LoggerEntryType.Error , "Unable to query custom message assembly version information : " + ex.Message );
                _customMessageTypeType = null;
                _customMsgIDInvk = null;
                _customMsgInitInvk = null;
                return false;
            }

            // Each successful step increments stepsDone, so 2 means both initialisation and identifier
            // lookup completed.
            if ( stepsDone < 2 ) {
                AppendToLogger( LoggerEntryType.Error , "Unable to properly load and initialize custom message assembly." );
                _customMessageTypeType = null;
                _customMsgIDInvk = null;
                _customMsgInitInvk = null;
                _customMessageUID = "";
                return false;
            }

            // The resolver is hooked only after every step succeeds, so a failed load leaves
            // assembly resolution untouched.
            _domain.AssemblyResolve += new ResolveEventHandler( _domain_AssemblyResolve );
            AppendToLogger( LoggerEntryType.Information , "Custom message assembly loaded and initialized successfully." );
            _customMessageAssembly = assembly;
            return true;
        }

        static Assembly _domain_AssemblyResolve(object sender , ResolveEventArgs args) {
            // This is a prefix match on the requested display name, so
            // "WAIASCustomEventFoundation, Version=…" matches. Any other name returns null,
            // letting normal probing or other handlers continue.
            if ( args.Name.IndexOf( "WAIASCustomEventFoundation" ) == 0 ) {

                return _customMessageAssembly;
            }
            return null;
        }

        /// <summary>
        /// Logging is optional, and with no logger each message is simply dropped.
        /// </summary>
        static void AppendToLogger(LoggerEntryType type , string text) {
            if ( _logger == null ) {
                return;
            }
            _logger.Add( type , text );
        }

        static Assembly _customMessageAssembly = null;
        static string _customMessagePath = "";
        static Type _customMessageTypeType = null;
        static FieldInfo _customMsgIDInvk = null;
        static MethodInfo _customMsgInitInvk = null;
        static string _customMessageUID = "";
        static Logger _logger = null;

        /// <summary>
        /// This field is set on the first Load call that passes the already-loaded guard.
        /// </summary>
        public static AppDomain _domain = null;
    }
}
