/*
 * Declares managed COM interop definitions for a native authentication component, with no managed
 * logic behind the calls. SmAuthenticationClass and the dual interface ISmAuthentication3 declare
 * the same members with the same DispIds, and every call goes through an extern InternalCall stub
 * that the runtime forwards to the native object. Strings cross as BSTR in both directions, and
 * enum-typed members cross as their underlying int. Four enums give names to UI modes, input
 * channels, dispatch ids and HRESULT error codes. The event types hold a connection point
 * container, look up one connection point by GUID and keep a list for sink helpers. Warning 1591
 * (a public member with no XML comment) is disabled here and restored after the namespace.
 */
#pragma warning disable 1591

namespace NorraRex
{

    /// <summary>
    ///SmAuthenticationClass.
    ///</summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComSourceInterfaces(typeof(NorraRex._DSmAuthenticationEvents))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [global::System.Runtime.InteropServices.GuidAttribute("435E9111-E571-11D4-88E2-0008C7691C18")]
    [global::System.Runtime.InteropServices.ComImport()]
    public class SmAuthenticationClass : global::NorraRex.ISmAuthentication3, global::NorraRex.SmAuthentication, global::NorraRex._DSmAuthenticationEvents_Event
    {

        /// <summary>
        /// Calls are routed to the COM object. Each DispId here must match the one on the same
        /// member in ISmAuthentication3 and in SmXISmAuthentication3DispIds (Check is 1).
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern bool Check();

        /// <summary>
        /// DispId 2 matches DISPID_FUNC_AUTH_DEINITIALIZE. The method has no managed body, so the
        /// runtime makes the native call, and a failing HRESULT reaches the caller as an exception
        /// instead of a return value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void Deinitialize();

        /// <summary>
        /// DispId 3 matches DISPID_FUNC_AUTH_INITIALIZE. It takes no arguments and returns nothing,
        /// so any setup data must reach the object through the properties below.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void Initialize();

        /// <summary>
        /// An indexed getter with DispId 4. The native BSTR is copied into a managed string on
        /// return. NumberOfConTexts (DispId 9) gives the count to iterate against, and the native
        /// object decides the valid index range and what an out-of-range index does.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern string get_ConText(int Index);

        /// <summary>
        /// A read/write label string with DispId 5, shared by the getter and the setter. Both
        /// accessors below go to the same native property, so a value set here is what the next get
        /// asks the object for.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern string ConTextLabel
        {
            // The getter's MarshalAs applies to its return value and the setter's applies to its
            // value parameter, so each accessor converts in its own direction.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// C# cannot declare parameterized properties, so this indexed getter is exposed as a
        /// method and callers write get_FullUserName(i). DispId 6 is DISPID_PROP_AUTH_FULLUSERNAME.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern string get_FullUserName(int lIndex);

        /// <summary>
        /// DispId 7 takes the same lIndex style as get_FullUserName and get_User. The bool has no
        /// MarshalAs, so the default COM marshalling for bool applies to the native return.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern bool get_HasUserRecognitionRight(int lIndex);

        /// <summary>
        /// A read-only int with DispId 8 and no setter, so managed code can only read it. SmXError
        /// is the only error enum declared here, and casting a value that enum does not declare
        /// still works but prints as a bare number.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern int LastError
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
        }

        /// <summary>
        /// A read-only count with DispId 9 that pairs with get_ConText. Each read is a separate
        /// native call, so the count is not cached on the managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern int NumberOfConTexts
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
        }

        /// <summary>
        /// A read-only count with DispId 10 for the user-indexed getters get_User, get_FullUserName
        /// and get_HasUserRecognitionRight, all of which take an int index.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern int NumberOfUsers
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
        }

        /// <summary>
        /// A write-only property with DispId 11. Only a setter is declared, so managed code can
        /// hand a password to the object but cannot read it back through this member.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        public virtual extern string Password
        {
            // The managed string is converted to a BSTR for the native setter. A null string
            // crosses as a null BSTR, not as an empty one.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// A read/write label with DispId 12, the password counterpart of UserLabel, ConTextLabel
        /// and InputChannelLabel.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern string PasswordLabel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// DispId 13 holds the selected user as a string and not as an index into get_User, so
        /// callers compare and set by name.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern string SelectedUser
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// DispId 14 holds the selected context as a string, in the same way SelectedUser holds the
        /// user.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        public virtual extern string SelectedConText
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// DispId 15 crosses as the enum's underlying int. The managed side does no range check, so
        /// a number outside the ten values of SmXAuthUIMode can be set or returned without a
        /// managed error.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern global::NorraRex.SmXAuthUIMode UIMode
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set;
        }

        /// <summary>
        /// DispId 16 is DISPID_PROP_AUTH_USER. The parameter is named Index here but lIndex on the
        /// other getters.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual extern string get_User(int Index);

        /// <summary>
        /// A read/write label with DispId 17, which follows get_User (DispId 16) in the DispId
        /// sequence.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern string UserLabel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// The native value is cast to SmXInputChannel without a range check. Callers should expect
        /// smxUnknown, smxInvalid or undeclared numbers as well as the named channels.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        public virtual extern global::NorraRex.SmXInputChannel get_InputChannel([global::System.Runtime.InteropServices.In()] int lIndex);

        /// <summary>
        /// DispId -514 is the standard DISPID_ENABLED for controls. It is the only member whose
        /// DispId is not listed in SmXISmAuthentication3DispIds.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-514)]
        public virtual extern bool Enabled
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set;
        }

        /// <summary>
        /// A read/write label with DispId 19 for the input channel part of the UI.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        public virtual extern string InputChannelLabel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// A read-only count with DispId 20 that pairs with get_InputChannel (DispId 18).
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern int NumberOfInputChannels
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
        }

        /// <summary>
        /// DispId 21 uses SmXInputChannel in both directions. Because the values are spaced out,
        /// setting (SmXInputChannel)1 passes a number the enum does not declare.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern global::NorraRex.SmXInputChannel SelectedInputChannel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set;
        }
    }

    /// <summary>
    /// 4160 is FDispatchable (4096) plus FDual (64), so the interface can be called through
    /// IDispatch or the vtable. For a ComImport interface the declaration order sets the vtable
    /// slots, so moving a member changes which native method runs.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [global::System.Runtime.InteropServices.GuidAttribute("435E9113-E571-11D4-88E2-0008C7691C18")]
    [global::System.Runtime.InteropServices.ComImport()]
    public interface ISmAuthentication3
    {

        /// <summary>
        /// The interface has no InterfaceTypeAttribute, so it is dual by default, and Check takes
        /// the first vtable slot after the seven IUnknown and IDispatch methods.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        bool Check();

        /// <summary>
        /// Deinitialize takes the next vtable slot after Check, and its DispId of 2 matches the
        /// class member of the same name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        void Deinitialize();

        /// <summary>
        /// Initialize comes third, so its position and its DispId of 3 line up here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        void Initialize();

        /// <summary>
        /// Indexed getters are declared as methods with SpecialName, and each one takes a single
        /// vtable slot at this point in the order.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        string get_ConText(int Index);

        /// <summary>
        /// A property with get and set takes two vtable slots, with the getter first as declared.
        /// Swapping the two accessor lines would swap the native methods they call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        string ConTextLabel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// This must stay after ConTextLabel's two accessors to keep its slot, even though it is a
        /// method and not a property.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        string get_FullUserName(int lIndex);

        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        bool get_HasUserRecognitionRight(int lIndex);

        /// <summary>
        /// A property with only a getter takes one slot. Adding a setter would shift every later
        /// member by one.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        int LastError
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        int NumberOfConTexts
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(10)]
        int NumberOfUsers
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
        }

        /// <summary>
        /// A set-only property takes one slot. Adding a getter here would move every member after
        /// it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(11)]
        string Password
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        string PasswordLabel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(13)]
        string SelectedUser
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(14)]
        string SelectedConText
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// The enum type in the signature crosses as an int, so the native slot sees a 32-bit
        /// integer for both get and set.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(15)]
        global::NorraRex.SmXAuthUIMode UIMode
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set;
        }

        /// <summary>
        /// The parameter is named Index here and lIndex elsewhere. Only the position and type
        /// matter for the call, not the name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        string get_User(int Index);

        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        string UserLabel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// [In] on an int passed by value only states the direction that already applies, so the
        /// caller's variable is not changed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::System.Runtime.InteropServices.DispIdAttribute(18)]
        SmXInputChannel get_InputChannel([global::System.Runtime.InteropServices.In()] int lIndex);

        /// <summary>
        /// Enabled sits between DispId 18 and DispId 19 in declaration order. The vtable follows
        /// that order and not the DispId numbers, so it must stay here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(-514)]
        bool Enabled
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set;
        }

        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        string InputChannelLabel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// A read-only count that takes one slot. It pairs with get_InputChannel for iteration.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(20)]
        int NumberOfInputChannels
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
        }

        /// <summary>
        /// The last member of the interface, so its accessors take the final two vtable slots.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(21)]
        global::NorraRex.SmXInputChannel SelectedInputChannel
        {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set;
        }
    }

    /// <summary>
    /// The enum name gives each value's parts in order: Usr, Ctxt and InputChannel for the lists
    /// shown, Pw for a password field. 5 is Usr_Ctxt_List and 6 adds Pw.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("435E9112-E571-11D4-88E2-0008C7691C18")]
    public enum SmXAuthUIMode
    {

        /// <summary>
        /// 0 is also default(SmXAuthUIMode), so an unset field of this type reads as smxUsr_List.
        /// </summary>
        smxUsr_List = 0,

        smxUsr_List_Pw = 1,

        /// <summary>
        /// Values 2 and 3 use Edit in place of List for the user part. Otherwise they pair with 0
        /// and 1 in the same way, without and with Pw.
        /// </summary>
        smxUsr_Edit = 2,

        smxUsr_Edit_Pw = 3,

        /// <summary>
        /// Values 4 and 7 are the only modes whose names have no Usr part.
        /// </summary>
        smxCtxt_List = 4,

        smxUsr_Ctxt_List = 5,

        smxUsr_Ctxt_List_Pw = 6,

        /// <summary>
        /// Value 7 adds InputChannel to value 4, in the same way that 8 and 9 add it to 5 and 6.
        /// </summary>
        smxCtxt_InputChannel_List = 7,

        smxUsr_Ctxt_InputChannel_List = 8,

        /// <summary>
        /// The highest value is 9, and nothing between 0 and 9 is skipped.
        /// </summary>
        smxUsr_Ctxt_InputChannel_List_Pw = 9,
    }

    /// <summary>
    /// The values are spaced apart (0, 100, 200) and the sentinels are negative, so do not use a
    /// channel value as an array index.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("435E9136-E571-11D4-88E2-0008C7691C18")]
    public enum SmXInputChannel
    {

        /// <summary>
        /// The two sentinels are negative, so a test such as value &gt;= smxMicrophone separates
        /// them from the named channels.
        /// </summary>
        smxInvalid = -2,

        smxUnknown = -1,

        /// <summary>
        /// 0 is default(SmXInputChannel), so an unset field reads as smxMicrophone and not as
        /// smxUnknown.
        /// </summary>
        smxMicrophone = 0,

        /// <summary>
        /// This value is 100, not 1. Code that walks the channels by adding one to a value reaches
        /// undeclared numbers.
        /// </summary>
        smxTelephone = 100,

        /// <summary>
        /// The highest declared value is 200. Channel counts come from NumberOfInputChannels and
        /// not from this enum.
        /// </summary>
        smxMobileInput = 200,
    }

    /// <summary>
    /// These numbers must stay in step with the DispIdAttribute values on ISmAuthentication3 and
    /// SmAuthenticationClass.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("435E9116-E571-11D4-88E2-0008C7691C18")]
    public enum SmXISmAuthentication3DispIds
    {

        /// <summary>
        /// Values 1 to 21 run without gaps, in the same order as the members of ISmAuthentication3,
        /// apart from Enabled at -514.
        /// </summary>
        DISPID_FUNC_AUTH_CHECK = 1,

        DISPID_FUNC_AUTH_DEINITIALIZE = 2,

        DISPID_FUNC_AUTH_INITIALIZE = 3,

        /// <summary>
        /// Indexed getters such as get_ConText are listed as PROP entries, because the native side
        /// treats them as properties with an index argument.
        /// </summary>
        DISPID_PROP_AUTH_CONTEXT = 4,

        DISPID_PROP_AUTH_CONTEXTLABEL = 5,

        DISPID_PROP_AUTH_FULLUSERNAME = 6,

        DISPID_PROP_AUTH_HASUSERRECOGNITIONRIGHT = 7,

        DISPID_PROP_AUTH_LASTERROR = 8,

        DISPID_PROP_AUTH_NUMBEROFCONTEXTS = 9,

        DISPID_PROP_AUTH_NUMBEROFUSERS = 10,

        /// <summary>
        /// The PASSWORD entry names a property that the interfaces here declare with a setter only.
        /// </summary>
        DISPID_PROP_AUTH_PASSWORD = 11,

        DISPID_PROP_AUTH_PASSWORDLABEL = 12,

        DISPID_PROP_AUTH_SELECTEDUSER = 13,

        DISPID_PROP_AUTH_SELECTEDCONTEXT = 14,

        DISPID_PROP_AUTH_UIMODE = 15,

        DISPID_PROP_AUTH_USER = 16,

        DISPID_PROP_AUTH_USERLABEL = 17,

        /// <summary>
        /// INPUTCHANNEL (18) and INPUTCHANNELLABEL (19) are adjacent, but Enabled is declared
        /// between them in the interfaces.
        /// </summary>
        DISPID_PROP_AUTH_INPUTCHANNEL = 18,

        DISPID_PROP_AUTH_INPUTCHANNELLABEL = 19,

        DISPID_PROP_AUTH_NUMBEROFINPUTCHANNELS = 20,

        /// <summary>
        /// The highest DispId listed is 21, which matches SelectedInputChannel, the last member
        /// declared.
        /// </summary>
        DISPID_PROP_AUTH_SELECTEDINPUTCHANNEL = 21,
    }

    /// <summary>
    /// Every value is an HRESULT. smxOK (0) and smxFALSE (1) are both success, so test failure with
    /// value &lt; 0, not value != 0. The component-specific codes are not in numeric order by
    /// position: smxInvalidParameterType and smxJobsExist sit out of sequence. Look codes up by
    /// value, never by place in the list.
    /// </summary>
    public enum SmXError
    {

        /// <summary>
        /// 0 is also default(SmXError), so an unset field of this type reads as success.
        /// </summary>
        smxOK = 0,

        /// <summary>
        /// The first codes reuse the standard COM HRESULTs (E_POINTER, E_NOTIMPL, E_INVALIDARG,
        /// E_FAIL, E_ACCESSDENIED). Code that already handles those values handles these too.
        /// </summary>
        smxPOINTER = -2147467261,

        /// <summary>
        /// As an unsigned number, -2147467263 is 0x80004001, the standard E_NOTIMPL value.
        /// </summary>
        smxNOTIMPL = -2147467263,

        /// <summary>
        /// As an unsigned number, -2147024809 is 0x80070057. Its facility is 7 (Win32), not 4 like
        /// the component codes below.
        /// </summary>
        smxINVALIDARG = -2147024809,

        /// <summary>
        /// As an unsigned number, -2147467259 is 0x80004005, the generic failure HRESULT.
        /// </summary>
        smxFAIL = -2147467259,

        /// <summary>
        /// The only positive value in the enum. Code that treats any nonzero value as a failure
        /// would misread this success code.
        /// </summary>
        smxFALSE = 1,

        /// <summary>
        /// As an unsigned number, -2147024891 is 0x80070005. It is separate from
        /// smxInsufficientRights, so code checking rights may need to handle both values.
        /// </summary>
        smxACCESSDENIED = -2147024891,

        /// <summary>
        /// As unsigned, -2147220991 is 0x80040201: severity bit set, facility 4 (FACILITY_ITF),
        /// code 0x201. Most values below follow that pattern.
        /// </summary>
        smxNotAttached = -2147220991,

        /// <summary>
        /// One above smxNotAttached, giving 0x80040202. Most codes that follow step up by one in
        /// the order listed.
        /// </summary>
        smxNoBuffer = -2147220990,

        smxNoName = -2147220989,

        smxInvalidParameter = -2147220988,

        /// <summary>
        /// As an unsigned number this is 0x80040230, 47 above smxNotAttached, which is why it does
        /// not fall in the list's running sequence.
        /// </summary>
        smxInvalidParameterType = -2147220944,

        smxInvalidUserConText = -2147220987,

        /// <summary>
        /// The sequence picks up again here at 0x80040206, after smxInvalidUserConText at
        /// 0x80040205.
        /// </summary>
        smxJobInUse = -2147220986,

        smxDriverNotInstalled = -2147220985,

        smxDriverAlreadyInstalled = -2147220984,

        smxDriverInvalid = -2147220983,

        smxDLLLoad = -2147220982,

        smxRetrievalFinished = -2147220981,

        smxRecognizerAlreadyLoaded = -2147220980,

        smxRecognizerNotLoaded = -2147220979,

        smxRecognizerStillLoaded = -2147220978,

        smxRecognizerRCGRunning = -2147220977,

        smxRecognizerRCGNotRunning = -2147220976,

        smxFileNotExists = -2147220975,

        /// <summary>
        /// As an unsigned number this is 0x80040232, close to smxInvalidValueId (0x80040231) and
        /// smxInsufficientSoundquality (0x80040233) and not to its neighbours in the list.
        /// </summary>
        smxJobsExist = -2147220942,

        smxIncorrectStatus = -2147220974,

        /// <summary>
        /// This is separate from smxACCESSDENIED, so a rights check that handles only one of the
        /// two values will miss the other.
        /// </summary>
        smxInsufficientRights = -2147220973,

        smxInvalidPassword = -2147220972,

        smxStringTooLong = -2147220971,

        smxInternal = -2147220970,

        smxCEDStartupFailed = -2147220969,

        smxUnsupportedFormat = -2147220968,

        smxWorkstationNotConfigured = -2147220967,

        smxAlreadyAttached = -2147220966,

        smxInvalidCharacters = -2147220965,

        smxInvalidJobName = -2147220964,

        smxInvalidAPIUsage = -2147220963,

        smxInvalidStructSize = -2147220962,

        smxThreadMismatch = -2147220961,

        smxInvalidHandle = -2147220960,

        /// <summary>
        /// As an unsigned number this is 0x8004022F, the value just below smxInvalidParameterType
        /// (0x80040230).
        /// </summary>
        smxInvalidHandleUsage = -2147220945,

        smxDirectoryNotFound = -2147220959,

        smxDirectoryNotEmpty = -2147220958,

        smxFileIO = -2147220957,

        smxImportedJob = -2147220956,

        smxNotImportedJob = -2147220955,

        smxNoCED = -2147220954,

        smxNonRecoverableError = -2147220953,

        smxJobNotFound = -2147220952,

        smxUserNotFound = -2147220951,

        smxConTextNotFound = -2147220950,

        smxProcessConflict = -2147220949,

        smxDiskSpace = -2147220948,

        smxConTextExport = -2147220947,

        smxConTextImport = -2147220946,

        /// <summary>
        /// As an unsigned number this is 0x80040231, which fills the gap between
        /// smxInvalidParameterType and smxJobsExist.
        /// </summary>
        smxInvalidValueId = -2147220943,

        smxInsufficientSoundquality = -2147220941,

        smxFileOpen = -2147220940,

        smxLanguageLookup = -2147220939,

        smxChannelLookup = -2147220938,

        smxUnsupportedSoundfileFormat = -2147220937,

        smxSoundfileConversion = -2147220936,

        smxLic = -2147220935,

        smxLicInvalidKey = -2147220934,

        smxLicKeyIdentical = -2147220933,

        smxLicLicenseNumberInvalid = -2147220932,

        /// <summary>
        /// At 0x8004023D this is the last code in the 0x802xx block. The next entries jump to a
        /// different range.
        /// </summary>
        smxNotImpactingUserSettings = -2147220931,

        /// <summary>
        /// As an unsigned number this is 0x800405E8, which starts a second group well above the
        /// 0x80040201 block.
        /// </summary>
        smxQueryNotInitialized = -2147219992,

        smxQueryNotStarted = -2147219991,

        /// <summary>
        /// 0x800405EB. It is three above smxQueryNotInitialized, with no value declared in between.
        /// </summary>
        smxNotInitialized = -2147219989,

        smxInvalidAuthor = -2147219980,

        smxInvalidSpeechFile = -2147219978,

        smxNoUserDefinedData = -2147219952,

        smxInvalidColumn = -2147219951,

        /// <summary>
        /// As an unsigned number this is 0x80040612. It shares its name with the UIMode property,
        /// whose enum declares only the values 0 to 9.
        /// </summary>
        smxInvalidUIMode = -2147219950,

        /// <summary>
        /// As an unsigned number this is 0x800409CF, the highest component code here and the only
        /// one in its range.
        /// </summary>
        smxUnexpected = -2147218993,
    }
    /// <summary>
    /// The coclass interface: SmAuthentication names the control together with its events.
    /// </summary>
    [global::System.Runtime.InteropServices.CoClassAttribute(typeof(global::NorraRex.SmAuthenticationClass))]
    [global::System.Runtime.InteropServices.GuidAttribute("435E9113-E571-11D4-88E2-0008C7691C18")]
    [global::System.Runtime.InteropServices.ComImport()]
    public interface SmAuthentication : global::NorraRex.ISmAuthentication3, global::NorraRex._DSmAuthenticationEvents_Event
    {
    }

    /// <summary>
    /// The source (event) interface of the control; it declares no events.
    /// </summary>
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    [global::System.Runtime.InteropServices.GuidAttribute("435E9114-E571-11D4-88E2-0008C7691C18")]
    [global::System.Runtime.InteropServices.ComImport()]
    public interface _DSmAuthenticationEvents
    {
    }

    /// <summary>
    /// Declares the event-side interface of the coclass. ComEventInterfaceAttribute ties the source
    /// interface to the provider class that handles subscriptions, ComVisible(false) keeps the
    /// interface out of COM exports, and TypeLibType 16 is the hidden flag; because it has no
    /// members, subscribers have nothing to attach to.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(global::NorraRex._DSmAuthenticationEvents), typeof(global::NorraRex._DSmAuthenticationEvents_EventProvider))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(16)))]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface _DSmAuthenticationEvents_Event
    {
    }
    /// <summary>
    ///_DSmAuthenticationEvents_SinkHelper.
    ///</summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _DSmAuthenticationEvents_SinkHelper : global::NorraRex._DSmAuthenticationEvents
    {
        /// <summary>
        /// Set to 0 at construction. It is public so the event provider can store and read the
        /// cookie.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink helper to
        /// hand to a connection point.
        /// </summary>
        internal _DSmAuthenticationEvents_SinkHelper()
        {
            // This is the same value the field would have by default, and nothing else in the
            // class writes to m_dwCookie.
            this.m_dwCookie = 0;
        }
    }

    /// <summary>
    /// Holds a COM object's connection point container, finds one connection point on it in Init,
    /// and keeps a list for sink helpers; the constructor only stores the container, so the lookup
    /// happens later. IDisposable lets the holder run cleanup early, with the finalizer turned off
    /// afterwards.
    /// </summary>
    internal sealed class _DSmAuthenticationEvents_EventProvider : global::NorraRex._DSmAuthenticationEvents_Event, global::System.IDisposable
    {
        /// <summary>
        /// The COM object passed to the constructor is kept here and cast to this interface.
        /// </summary>
        private global::System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Created only in Init, after the connection point is found. If FindConnectionPoint
        /// throws, this stays null.
        /// </summary>
        private global::System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null until Init runs, because the constructor sets only the container. Code that uses it
        /// must make sure Init has completed first.
        /// </summary>
        private global::System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Needs m_ConnectionPointContainer to have been set by the constructor. The lookup comes
        /// before the list is created, so a failed lookup leaves both m_ConnectionPoint and
        /// m_aEventSinkHelpers null.
        /// </summary>
        private void Init()
        {
            // Receives the out result of FindConnectionPoint. It is only a local until it is
            // copied into m_ConnectionPoint.
            global::System.Runtime.InteropServices.UCOMIConnectionPoint tmp;
            // The identifier of the outgoing interface asked for. It is passed by ref, as the
            // interop signature requires.
            global::System.Guid g = new global::System.Guid(new byte[] {
                            20,
                            145,
                            94,
                            67,
                            113,
                            229,
                            212,
                            17,
                            136,
                            226,
                            0,
                            8,
                            199,
                            105,
                            28,
                            24});
            // If the container has no connection point for g, the failing HRESULT is thrown as an
            // exception, and the assignments below do not run.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
            // The out value is kept so that sinks can later be attached to this connection point.
            this.m_ConnectionPoint = ((global::System.Runtime.InteropServices.UCOMIConnectionPoint)(tmp));
            // The list starts empty and is created only after a connection point exists, so a
            // non-null list means the lookup succeeded.
            this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }

        /// <summary>
        /// The constructor only casts and stores the object and does not call Init. A COM object
        /// that does not expose the container interface makes the cast throw InvalidCastException.
        /// </summary>
        public _DSmAuthenticationEvents_EventProvider(object A_1)
        {
            // The cast on a COM object queries the object for the interface, so the stored
            // reference is that interface view of A_1.
            this.m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.UCOMIConnectionPointContainer)(A_1));
        }

        /// <summary>
        /// The method is found by name at run time, so renaming or removing the cleanup method
        /// changes what Dispose runs without a compile error.
        /// </summary>
        public void Dispose()
        {
            // Runs the finalizer's cleanup now through reflection. Then the finalizer is
            // suppressed so the GC does not run it a second time.
            this.GetType().GetMethod("Finalize", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance).Invoke(this, null);
            // This runs after the cleanup call has returned, so an exception thrown during cleanup
            // skips it, and the finalizer is still scheduled.
            global::System.GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
