/*
 * Wraps a COM authentication control as a Windows Forms control through AxHost, so a form can host
 * it and reach its properties, methods and events from .NET. AxHost creates the COM object from
 * the class ID passed to the base constructor. It then calls AttachInterfaces to store the
 * object's ISmAuthentication3 interface in ocx, and CreateSink to connect an event sink through a
 * connection point; DetachSink later undoes that connection. Apart from Enabled, each property and
 * method forwards straight to ocx and throws InvalidActiveXStateException while ocx is still null,
 * so callers must wait until the COM object has been created and attached.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;

namespace AxNorraRex
{
	/// <summary>
	/// The attribute and the string given to the base constructor carry the same class ID; the
	/// constructor string is the one AxHost uses to create the COM object.
	/// </summary>
	[AxHost.ClsidAttribute("{435e9111-e571-11d4-88e2-0008c7691c18}")]
	[DesignTimeVisible(true)]
	public class AxSmAuthentication : System.Windows.Forms.AxHost
	{
		public AxSmAuthentication() : base("435e9111-e571-11d4-88e2-0008c7691c18")
		{
		}
		/// <summary>
		/// DispId -514 is the standard dispatch ID for the stock Enabled property.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-514)]
		public override bool Enabled
		{
			// Unlike the other members, this getter never throws before ocx exists. It falls back
			// to the base value until ocx is set and PropsValid reports the control's properties
			// as usable.
			get
			{
				if ( ocx != null && PropsValid() )
					return ocx.Enabled;
				else
					return base.Enabled;
			}
			set
			{
				// The base value is written first, whether or not ocx exists yet, so a value set
				// before attachment is kept on the AxHost side; it is passed to the COM object
				// only once ocx is set.
				base.Enabled = value;
				if (ocx != null)
					ocx.Enabled = value;
			}
		}
		/// <summary>
		/// From here on, each property and method follows one pattern: if ocx is null, it throws
		/// InvalidActiveXStateException naming the member and whether it was a get, a set or a
		/// call; otherwise it forwards the value or call to the COM object unchanged.
		/// </summary>
		[DispId(5)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
		public virtual string ConTextLabel
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("ConTextLabel", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ConTextLabel;
			}
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("ConTextLabel", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ConTextLabel = value;
			}
		}
		/// <summary>
		/// Read-only: there is no setter, so the value can only come from the COM object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(8)]
		public virtual System.Int32 LastError
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("LastError", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LastError;
			}
		}
		[DispId(9)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 NumberOfConTexts
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("NumberOfConTexts", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.NumberOfConTexts;
			}
		}
		[DispId(10)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Int32 NumberOfUsers
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("NumberOfUsers", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.NumberOfUsers;
			}
		}
		/// <summary>
		/// Write-only and hidden from the property browser; with no getter, the value can be passed
		/// in but never read back through this wrapper.
		/// </summary>
		[DispId(11)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual string Password
		{
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("Password", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Password = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
		[DispId(12)]
		public virtual string PasswordLabel
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("PasswordLabel", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PasswordLabel;
			}
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("PasswordLabel", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PasswordLabel = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(13)]
		[System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
		public virtual string SelectedUser
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("SelectedUser", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SelectedUser;
			}
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("SelectedUser", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SelectedUser = value;
			}
		}
		[System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(14)]
		public virtual string SelectedConText
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("SelectedConText", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SelectedConText;
			}
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("SelectedConText", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SelectedConText = value;
			}
		}
		/// <summary>
		/// The enum type comes from the COM type library's interop assembly, so the value is passed
		/// through without conversion.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(15)]
		[System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
		public virtual NorraRex.SmXAuthUIMode UIMode
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("UIMode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.UIMode;
			}
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("UIMode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.UIMode = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
		[DispId(17)]
		public virtual string UserLabel
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("UserLabel", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.UserLabel;
			}
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("UserLabel", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.UserLabel = value;
			}
		}
		[System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(19)]
		public virtual string InputChannelLabel
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("InputChannelLabel", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.InputChannelLabel;
			}
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("InputChannelLabel", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.InputChannelLabel = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(20)]
		public virtual System.Int32 NumberOfInputChannels
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("NumberOfInputChannels", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.NumberOfInputChannels;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Bindable(System.ComponentModel.BindableSupport.Yes)]
		[DispId(21)]
		public virtual NorraRex.SmXInputChannel SelectedInputChannel
		{
			get
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("SelectedInputChannel", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SelectedInputChannel;
			}
			set
			{
				if ( ocx == null ) throw new AxHost.InvalidActiveXStateException("SelectedInputChannel", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SelectedInputChannel = value;
			}
		}
		/// <summary>
		/// The wrapper does no range check on the index; it goes to the COM object exactly as
		/// given. The same holds for the other indexed getters below.
		/// </summary>
		public virtual NorraRex.SmXInputChannel get_InputChannel(System.Int32 lIndex)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("get_InputChannel", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.get_InputChannel(lIndex);
		}
		public virtual string get_User(System.Int32 index)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("get_User", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.get_User(index);
		}
		public virtual bool get_HasUserRecognitionRight(System.Int32 lIndex)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("get_HasUserRecognitionRight", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.get_HasUserRecognitionRight(lIndex);
		}
		public virtual string get_FullUserName(System.Int32 lIndex)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("get_FullUserName", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.get_FullUserName(lIndex);
		}
		public virtual string get_ConText(System.Int32 index)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("get_ConText", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.get_ConText(index);
		}
		/// <summary>
		/// The wrapper keeps no record of whether Initialize or Deinitialize has run, so any order
		/// these calls and Check need is not enforced here.
		/// </summary>
		public virtual void Initialize()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Initialize", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Initialize();
		}
		public virtual void Deinitialize()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Deinitialize", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Deinitialize();
		}
		public virtual bool Check()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Check", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return ocx.Check();
		}
		/// <summary>
		/// Builds the event sink and connects it to the COM object's _DSmAuthenticationEvents
		/// connection point, keeping the cookie so DetachSink can disconnect later. Any exception
		/// is caught and dropped. If the connection fails, cookie stays null and the hosted control
		/// raises no events through this sink.
		/// </summary>
		protected override void CreateSink()
		{
			try 
			{
				eventMulticaster = new AxSmAuthenticationEventMulticaster(this);
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(NorraRex._DSmAuthenticationEvents));
			}
			catch (Exception){
			}
		}
		/// <summary>
		/// If CreateSink never set cookie, calling Disconnect throws, and the catch absorbs it, so
		/// detaching does nothing in that case.
		/// </summary>
		protected override void DetachSink()
		{
			try 
			{
				cookie.Disconnect();
			}
			catch (Exception){
			}
		}
		/// <summary>
		/// The cast fails if the object returned by GetOcx does not implement ISmAuthentication3.
		/// The catch then leaves ocx null, so every forwarding member throws
		/// InvalidActiveXStateException instead of reaching the COM object.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				ocx = ((NorraRex.ISmAuthentication3) GetOcx());
			}
			catch (Exception){
			}
		}
		/// <summary>
		/// Assigned only in AttachInterfaces; every member checks this field before touching the
		/// COM object.
		/// </summary>
		private NorraRex.ISmAuthentication3 ocx = null;
		private AxSmAuthenticationEventMulticaster eventMulticaster = null;
		/// <summary>
		/// Assigned only in CreateSink; DetachSink uses it to disconnect the sink.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie = null;
	}
	/// <summary>
	/// Event sink passed to the connection point in CreateSink. It implements the control's event
	/// interface and holds a reference to the hosting control.
	/// </summary>
	public class AxSmAuthenticationEventMulticaster:NorraRex._DSmAuthenticationEvents
	{
		public AxSmAuthenticationEventMulticaster(AxSmAuthentication parent)
		{
			this.parent = parent;
		}
	
		/// <summary>
		/// The control that created this sink, set once in the constructor.
		/// </summary>
		private AxSmAuthentication parent = null;
	}
}
