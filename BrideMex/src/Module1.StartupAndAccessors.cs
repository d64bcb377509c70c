/*
 * Holds the module's load and unload machinery together with fixed-offset accessors over native
 * chord, guitar and predicate structures. LanguageSupport_Initialize counts one more module
 * instance and reports failures with the error text held in a GC handle. Cleanup and domain unload
 * count instances down, and the last one also uninitializes the default domain. A
 * reference-counted monitor object guards the at-exit lists, which start as 128-byte unmanaged
 * buffers. The chord-side methods read and write int or byte slots at fixed offsets. Setters on
 * the generator regenerate chords only when a stored value changes, and the chord collection
 * rebuilds its sorted list lazily behind a byte flag.
 */
using System;
using System.Diagnostics;
using System.Threading;
using BrideMex;
using std;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// uint.MaxValue in __native_dllmain_reason means no DllMain reason is recorded, so any other
    /// value means a DllMain call is in progress.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    /// <summary>
    /// 1 is the standard Windows DLL_PROCESS_ATTACH reason code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsInProcessAttach()
    {
        return __native_dllmain_reason == 1u;
    }

    /// <summary>
    /// 0 is the standard Windows DLL_PROCESS_DETACH reason code.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsInProcessDetach()
    {
        return __native_dllmain_reason == 0u;
    }

    /// <summary>
    /// Like IsInDllMain, but tested against __native_vcclrit_reason, where uint.MaxValue likewise
    /// means no reason is recorded.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsInVcclrit()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    /// <summary>
    /// Returns false in one case only: a DllMain reason is recorded, no vcclrit reason is recorded,
    /// and that reason is process attach (1) or detach (0). Every other combination returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSafeForManagedCode()
    {
        bool result;
        if (__native_dllmain_reason != uint.MaxValue)
        {
            if (__native_vcclrit_reason == uint.MaxValue)
            {
                // For example, a recorded reason of 2 with no vcclrit reason gives true, while a
                // reason of 1 gives false.
                result = __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
            }
            else
            {
                result = true;
            }
        }
        else
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Ignores the cookie and always returns 0. The GC.KeepAlive call on a constant has no effect
    /// on the result.
    /// </summary>
    internal unsafe static int DefaultDomain_DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when the per-process part exists but is not yet initialized. It is also true when the
    /// native part exists, is not initialized, and __native_startup_state is still 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DefaultDomain_NeedsInitialization()
    {
        return (DefaultDomain_HasPerProcess() && !DefaultDomainInitializedPerProcess) || (DefaultDomain_HasNative() && !DefaultDomainInitializedNative && (int)__native_startup_state == 0);
    }

    /// <summary>
    /// Uninitialization is needed exactly when IsDefaultDomain is set, whatever the initialization
    /// flags say.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DefaultDomain_NeedsUninitialization()
    {
        return IsDefaultDomain;
    }

    /// <summary>
    /// Each Reset method returns one module-wide flag, counter or progress state to zero or false,
    /// with no locking.
    /// </summary>
    internal unsafe static void ResetDomainInitialized()
    {
        ModuleInitialized = 0;
    }

    internal unsafe static void ResetDomainUninitialized()
    {
        ModuleUninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        IsDefaultDomainUnused = false;
    }

    internal unsafe static void ResetFirstState()
    {
        DefaultAppDomainInitProgress = (CrtImplementationDetails.Progress.State)0;
    }

    internal unsafe static void ResetSecondState()
    {
        PerProcessInitProgress = (CrtImplementationDetails.Progress.State)0;
    }

    internal unsafe static void ResetThirdState()
    {
        PerAppDomainInitProgress = (CrtImplementationDetails.Progress.State)0;
    }

    internal unsafe static void ResetFourthState()
    {
        UnloadRegistrationProgress = (CrtImplementationDetails.Progress.State)0;
    }

    /// <summary>
    /// Replaces the handle's error text before initializing the default domain, so a failure in
    /// that step is reported with this message.
    /// </summary>
    internal unsafe static void LanguageSupport_InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* a)
    {
        GcRoot_Assign((GcRoot*)(void*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        DefaultDomain_Initialize();
    }

    /// <summary>
    /// Swaps in the unload-registration message, then hooks LanguageSupport_DomainUnload as the
    /// handler for module uninitialization.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void LanguageSupport_InitializeUninitializer(CrtImplementationDetails.LanguageSupport* a)
    {
        GcRoot_Assign((GcRoot*)(void*)a, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(LanguageSupport_DomainUnload));
    }

    /// <summary>
    /// Runs only the per-appdomain exit callback. The default-domain teardown lives in
    /// _UninitializeDefaultDomain.
    /// </summary>
    internal static void UninitializeAppDomain()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the process exit callback and clears DefaultDomainInitializedPerProcess and
    /// DefaultDomainInitializedNative, so DefaultDomain_NeedsInitialization can report true again.
    /// The cookie is not read and the result is always 0.
    /// </summary>
    internal unsafe static int _UninitializeDefaultDomain(void* cookie)
    {
        _exit_callback();
        DefaultDomainInitializedPerProcess = false;
        // C runtime exit runs only if InitializedNativeFromCCTOR marks that it was started, and the startup state then
        // returns to 0.
        if (InitializedNativeFromCCTOR)
        {
            _cexit();
            __native_startup_state = (__enative_startup_state)0;
            InitializedNativeFromCCTOR = false;
        }

        DefaultDomainInitializedNative = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void LanguageSupport_DomainUnload(object source, EventArgs arguments)
    {
        // Runs the app-exit callback at most once: ModuleInitialized must be set and the exchange lets only the
        // first caller through. The last module instance, by the instance counter, also runs LanguageSupport_UninitializeDefaultDomain.
        if (ModuleInitialized != 0 && Interlocked.Exchange(ref ModuleUninitialized, 1) == 0)
        {
            // The decrement happens before the callback, and its result is kept, so whether this
            // call tears down the default domain depends only on its own decrement.
            bool num = Interlocked.Decrement(ref ModuleInstanceCount) == 0;
            _app_exit_callback();
            if (num)
            {
                LanguageSupport_UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// Undoes the instance count taken in LanguageSupport_Initialize. Any exception raised during
    /// cleanup is rethrown nested together with the original failure, so neither error is lost.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void LanguageSupport_Cleanup(CrtImplementationDetails.LanguageSupport* a, Exception innerException)
    {
        try
        {
            // Only the caller whose decrement reaches zero runs the default-domain
            // uninitialization.
            bool num = Interlocked.Decrement(ref ModuleInstanceCount) == 0;
            UninitializeAppDomain();
            if (num)
            {
                LanguageSupport_UninitializeDefaultDomain();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// The order is: set the generic error text, count the instance, then run the core
    /// initialization. On failure, cleanup runs only if the count was taken, and a module load
    /// exception carries the handle's current text.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void LanguageSupport_Initialize(CrtImplementationDetails.LanguageSupport* a)
    {
        // flag records whether the instance count was incremented, so a failure before that point
        // does not decrement a count it never raised.
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            GcRoot_Assign((GcRoot*)(void*)a, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in the finally block of an empty try inside a constrained region,
            // so an asynchronous exception cannot land between the increment and setting flag.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref ModuleInstanceCount);
                flag = true;
            }

            // Error text set above stays in the handle and is what GcRoot_Get returns if this step
            // throws.
            LanguageSupport_InitializeCore(a);
        }
        catch (Exception ex2)
        {
            if (flag)
            {
                LanguageSupport_Cleanup(a, ex2);
            }

            ThrowModuleLoadException(GcRoot_Get((GcRoot*)(void*)a), ex2);
        }
        catch
        {
            if (flag)
            {
                LanguageSupport_Cleanup(a, null);
            }

            // Non-Exception throwables follow the same path, with no inner exception attached.
            ThrowModuleLoadException(GcRoot_Get((GcRoot*)(void*)a), null);
        }
    }

    /// <summary>
    /// A LanguageSupport value is handled as a GcRoot, so construction is just creating its handle.
    /// </summary>
    internal unsafe static CrtImplementationDetails.LanguageSupport* LanguageSupport_Construct(CrtImplementationDetails.LanguageSupport* a)
    {
        GcRoot_Construct((GcRoot*)(void*)a);
        return a;
    }

    /// <summary>
    /// Frees the handle created by LanguageSupport_Construct. It must run once per construct.
    /// </summary>
    internal unsafe static void LanguageSupport_Destroy(CrtImplementationDetails.LanguageSupport* a)
    {
        GcRoot_Destroy((GcRoot*)(void*)a);
    }

    [DebuggerStepThrough]
    internal unsafe static GcRoot* GcRoot_Construct(GcRoot* a)
    {
        // Allocates an empty handle and stores it in the first int of a; GcRoot_Destroy must later free it
        // and zeroes the slot.
        var handle = GCHandle.Alloc(null);
        // The handle's IntPtr is stored as a 32-bit int in the first slot. GcRoot_Assign,
        // GcRoot_Get and GcRoot_Destroy all read it back from that slot.
        IntPtr value = GCHandle.ToIntPtr(handle);
        *(int*)a = (int)value;

        return a;
    }

    [DebuggerStepThrough]
    internal unsafe static void GcRoot_Destroy(GcRoot* a)
    {
        // Assumes a handle produced by GcRoot_Construct; the slot is reset to 0 after freeing.
        IntPtr value = new IntPtr(*(int*)a);
        ((GCHandle)value).Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the int in the first slot and replaces its target. Because the
    /// handle keeps the string reachable, the message survives for GcRoot_Get.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static GcRoot* GcRoot_Assign(GcRoot* a, string t)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle val = (GCHandle)value;
        val.Target = t;

        return a;
    }

    /// <summary>
    /// Returns whatever string was last assigned, or null if none was.
    /// </summary>
    internal unsafe static string GcRoot_Get(GcRoot* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle val = (GCHandle)value;
        return (string)val.Target;
    }

    /// <summary>
    /// Returns a unchanged. Nothing is copied from b.
    /// </summary>
    [SpecialName]
    internal unsafe static _Container_base_aux* ContainerBaseAux_Construct(_Container_base_aux* a, _Container_base_aux* b)
    {
        return a;
    }

    /// <summary>
    /// Reads the string member at byte offset 12 of the object and returns its C-string pointer.
    /// RuntimeError_What does the same for runtime_error.
    /// </summary>
    internal unsafe static sbyte* LogicError_What(logic_error* a)
    {
        sbyte* result = StringCStr((@string*)((nint)a + 12));
        return result;
    }

    internal unsafe static sbyte* RuntimeError_What(runtime_error* a)
    {
        sbyte* result = StringCStr((@string*)((nint)a + 12));
        return result;
    }

    /// <summary>
    /// Adds pf to the appdomain exit list. A nonzero result from _atexit_m_appdomain ends the
    /// process through abort instead of returning.
    /// </summary>
    internal unsafe static void _AtModuleExit_m(delegate*<void> pf)
    {
        if (_atexit_m_appdomain(pf) != 0)
        {
            abort();
        }
    }

    /// <summary>
    /// A facet node is two 4-byte slots: slot 0 links to the next node and slot 1 points to the
    /// facet.
    /// </summary>
    internal unsafe static _Fac_node* FacNode_Construct(_Fac_node* a, _Fac_node* _Nextarg, locale.facet* _Facptrarg)
    {
        ((int*)a)[0] = (int)_Nextarg;
        ((int*)a)[1] = (int)_Facptrarg;
        return a;
    }

    /// <summary>
    /// Empties the global facet list under the _Lockit lock. _Facet_Register_m schedules it to run
    /// at module exit.
    /// </summary>
    internal unsafe static void _Fac_tidy_m()
    {
        bool flag = false;
        int item = 0;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // Taking the lock in the finally block of an empty try keeps acquisition and
                // setting flag together, so the outer finally releases exactly the locks that were
                // taken.
                _Lockit_ctor(item);
                flag = true;
            }

            // Pops and frees facet nodes until the list is empty; the lock taken by _Lockit_ctor is
            // released in the finally only if it was actually taken.
            while (_Fac_head != null)
            {
                _Fac_node* ptr = _Fac_head;
                // The head moves to the next node before the old node is freed, so the link is
                // never read from freed memory.
                _Fac_head = (_Fac_node*)((int*)ptr)[0];
                FacNode_DeletingDestroy(ptr, 1u);
            }
        }
        finally
        {
            if (flag)
            {
                _Lockit_dtor(item);
            }
        }
    }

    /// <summary>
    /// Bit 0 of b decides whether the node's memory is freed after destruction. _Fac_tidy_m passes
    /// 1, so its nodes are both destroyed and deleted.
    /// </summary>
    internal unsafe static void* FacNode_DeletingDestroy(_Fac_node* a, uint b)
    {
        FacNode_Destruct(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }

        return a;
    }

    /// <summary>
    /// Pushes facet a onto the front of the global list. The first registration, made while the
    /// list is empty, also schedules _Fac_tidy_m for module exit.
    /// </summary>
    internal unsafe static void _Facet_Register_m(locale.facet* a)
    {
        if (_Fac_head == null)
        {
            _AtModuleExit_m(&_Fac_tidy_m);
        }

        // 8 bytes holds the two 4-byte slots of a facet node.
        _Fac_node* ptr = (_Fac_node*)@new(8u);
        _Fac_node* result;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                ((int*)ptr)[0] = (int)_Fac_head;
                ((int*)ptr)[1] = (int)a;
                result = ptr;
            }
            else
            {
                result = null;
            }

            // flag is set only after the node is filled in, so the finally block frees ptr only if
            // linking was interrupted.
            flag = true;
        }
        finally
        {
            if (!(flag))
            {
                delete((void*)ptr);
            }
        }

        _Fac_head = result;
    }

    /// <summary>
    /// Returns a unchanged. Nothing is read from b.
    /// </summary>
    [SpecialName]
    internal unsafe static CharBuffer* Buffer_CopyConstruct(CharBuffer* a, CharBuffer* b)
    {
        return a;
    }

    /// <summary>
    /// Returns the lock's GCHandle boxed as a ValueType, or null when no handle is stored.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ValueType AtExitLock_Handle()
    {
        if (AtExitLockHandle != null)
        {
            IntPtr value = new IntPtr(AtExitLockHandle);
            return GCHandle.FromIntPtr(value);
        }

        return null;
    }

    /// <summary>
    /// Clears the stored handle, then stores value as the new lock object.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void AtExitLock_LockConstruct(object value)
    {
        AtExitLockHandle = null;
        AtExitLock_Set(value);
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AtExitLock_IsInitialized()
    {
        return AtExitLock_Get() != null;
    }

    /// <summary>
    /// The first reference, or the first one after a destruct, creates a new lock object and resets
    /// the count to 0 before the increment. The first caller therefore leaves the count at 1.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void AtExitLock_AddRef()
    {
        if (!(AtExitLock_IsInitialized()))
        {
            object value = new object();

            AtExitLockHandle = null;
            AtExitLock_Set(value);

            AtExitLockRefCount = 0;
        }

        AtExitLockRefCount++;
    }

    /// <summary>
    /// Each AddRef needs a matching RemoveRef. The decrement that reaches 0 destroys the lock
    /// object.
    /// </summary>
    [DebuggerStepThrough]
    internal static void AtExitLock_RemoveRef()
    {
        AtExitLockRefCount--;
        if (AtExitLockRefCount == 0)
        {
            AtExitLock_Destruct();
        }
    }

    /// <summary>
    /// Throws if the lock object is missing, unlike __global_lock, which checks first.
    /// </summary>
    [DebuggerStepThrough]
    internal static void AtExitLock_Enter()
    {
        Monitor.Enter(AtExitLock_Get());
    }

    [DebuggerStepThrough]
    internal static void AtExitLock_Exit()
    {
        Monitor.Exit(AtExitLock_Get());
    }

    /// <summary>
    /// Returns false without locking when no lock object exists. A caller should call
    /// __global_unlock only after a true result here.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __global_lock()
    {
        bool result = false;
        if (AtExitLock_IsInitialized())
        {
            Monitor.Enter(AtExitLock_Get());
            result = true;
        }

        return result;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __global_unlock()
    {
        bool result = false;
        if (AtExitLock_IsInitialized())
        {
            Monitor.Exit(AtExitLock_Get());
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Takes a reference, creating the lock object on first use, and reports whether a lock object
    /// now exists.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __alloc_global_lock()
    {
        AtExitLock_AddRef();
        return AtExitLock_IsInitialized();
    }

    /// <summary>
    /// Same steps as AtExitLock_RemoveRef: the decrement that reaches zero destroys the lock
    /// object.
    /// </summary>
    [DebuggerStepThrough]
    internal static void __dealloc_global_lock()
    {
        AtExitLockRefCount--;
        if (AtExitLockRefCount == 0)
        {
            AtExitLock_Destruct();
        }
    }

    /// <summary>
    /// Returns 1 after preparing an empty at-exit list, or 0 if no global lock could be obtained.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (__alloc_global_lock() == true)
        {
            // 128 bytes give room for 32 entries of 4 bytes each, which matches the size of 32
            // recorded below.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            // The buffer address is stored as _encode_pointer returns it, not as a raw pointer.
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            // Begin and end start out equal, so the list holds no callbacks yet.
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }

        return result;
    }

    /// <summary>
    /// The appdomain version of _initatexit_m. It returns 1 even when the lock was not obtained and
    /// no buffer was set up.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (__alloc_global_lock() == true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle ThisModule_Handle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The pointer's value is used as a metadata token, resolved to a method in this module, and
    /// returned as that method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ThisModule_ResolveMethod(delegate*<void*> methodToken)
    {
        ModuleHandle module = ThisModule_Handle();
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
        IntPtr functionPointer = method.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }

    /// <summary>
    /// Placement form: no memory is allocated, and the given address comes back unchanged.
    /// </summary>
    internal unsafe static void* @new(uint _Unnamed_0, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// The matching placement delete does nothing.
    /// </summary>
    internal unsafe static void delete(void* _Unnamed_0, void* _Unnamed_1)
    {
    }

    /// <summary>
    /// Stores the container pointer as a 4-byte int in slot 0. AuxCont_GetCont reads it back.
    /// </summary>
    internal unsafe static _Aux_cont* AuxCont_Construct(_Aux_cont* a, _Container_base_aux* _Pcont)
    {
        ((int*)a)[0] = (int)_Pcont;
        return a;
    }

    internal unsafe static _Container_base_aux* AuxCont_GetCont(_Aux_cont* a)
    {
        _Container_base_aux* result = (_Container_base_aux*)(int)((int*)a)[0];
        return result;
    }

    internal unsafe static _Container_base_aux* ContainerBaseAux_Construct(_Container_base_aux* a)
    {
        return a;
    }

    internal unsafe static void ContainerBaseAux_Destroy(_Container_base_aux* _Unnamed_0)
    {
    }

    /// <summary>
    /// Slot 0 holds 0, so IteratorBaseAux_HasContainer is false until a container is set.
    /// </summary>
    internal unsafe static _Iterator_base_aux* IteratorBaseAux_Construct(_Iterator_base_aux* a)
    {
        ((int*)a)[0] = 0;
        return a;
    }

    /// <summary>
    /// Copies the container's first int, not the container's address, into the iterator.
    /// </summary>
    internal unsafe static void IteratorBaseAux_SetContainer(_Iterator_base_aux* a, _Container_base_aux* _Pcont)
    {
        ((int*)a)[0] = ((int*)_Pcont)[0];
    }

    /// <summary>
    /// Two iterators match when their slot-0 values are equal, which includes the case where both
    /// are 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorBaseAux_SameContainer(_Iterator_base_aux* a, _Iterator_base_aux* _Other)
    {
        bool result = ((int*)a)[0] == ((int*)_Other)[0];
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorBaseAux_HasContainer(_Iterator_base_aux* a)
    {
        bool result = ((int*)a)[0] != 0;
        return result;
    }

    /// <summary>
    /// Chord-side accessors read fixed slots of native objects: int index n is byte offset 4·n. The
    /// interval is slot 0 read as unsigned, and the degree is slot 1.
    /// </summary>
    internal unsafe static uint Chord_shape_note_get_interval(Chord_shape_note* chord_shape_note_ptr)
    {
        return (uint)((int*)chord_shape_note_ptr)[0];
    }

    internal unsafe static int Chord_shape_note_get_degree(Chord_shape_note* chord_shape_note_ptr)
    {
        return ((int*)chord_shape_note_ptr)[1];
    }

    internal unsafe static int Chord_note_get_pitch(Chord_note* chord_note_ptr)
    {
        return ((int*)chord_note_ptr)[1];
    }

    /// <summary>
    /// Returns the wide C-string of the string member at byte offset 32.
    /// </summary>
    internal unsafe static char* Chord_shape_get_orig_formula_str(Chord_shape* chord_shape_ptr)
    {
        char* result = WideStringCStr((wstring*)((nint)chord_shape_ptr + 32));
        return result;
    }

    /// <summary>
    /// Any nonzero byte at offset 84 counts as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Chord_shape_has_root_note(Chord_shape* chord_shape_ptr)
    {
        bool result = ((byte*)chord_shape_ptr)[84] != 0;
        return result;
    }

    /// <summary>
    /// Returns element 0 of the wide-string vector at byte offset 60.
    /// </summary>
    internal unsafe static char* Chord_shape_get_sym_str(Chord_shape* chord_shape_ptr)
    {
        char* result = WideStringCStr(WStringVector_At((WStringVector*)((nint)chord_shape_ptr + 60), 0u));
        return result;
    }

    /// <summary>
    /// The manager's first member is used directly as the vector of shape pointers.
    /// </summary>
    internal unsafe static int Chord_shape_mgr_get_num_shapes(Chord_shape_mgr* chord_shape_mgr_ptr)
    {
        return (int)ShapePtrVector_Size((ShapePtrVector*)chord_shape_mgr_ptr);
    }

    /// <summary>
    /// idx is cast to uint, so a negative index becomes a very large unsigned index.
    /// </summary>
    internal unsafe static ShapePtr* Chord_shape_mgr_get_shape(Chord_shape_mgr* chord_shape_mgr_ptr, int idx)
    {
        ShapePtr* result = ShapePtrVector_At((ShapePtrVector*)chord_shape_mgr_ptr, (uint)idx);
        return result;
    }

    /// <summary>
    /// The string number is int slot 3, the fret is slot 2, and the root flag is the byte at offset
    /// 16.
    /// </summary>
    internal unsafe static int Guitar_chord_note_get_gstring(Guitar_chord_note* chord_note_ptr)
    {
        return ((int*)chord_note_ptr)[3];
    }

    internal unsafe static int Guitar_chord_note_get_fret(Guitar_chord_note* chord_note_ptr)
    {
        return ((int*)chord_note_ptr)[2];
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Guitar_chord_note_is_root(Guitar_chord_note* chord_note_ptr)
    {
        bool result = ((byte*)chord_note_ptr)[16] != 0;
        return result;
    }

    /// <summary>
    /// Returns int slot 21 of the chord.
    /// </summary>
    internal unsafe static int aml(Basic_guitar_chord* a)
    {
        return ((int*)a)[21];
    }

    /// <summary>
    /// Slot 22 serves as both the barre fret and the barre test, so a fret value of 0 or below
    /// reads as no barre.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Basic_guitar_chord_has_barre(Basic_guitar_chord* a)
    {
        bool result = ((int*)a)[22] > 0;
        return result;
    }

    internal unsafe static int Basic_guitar_chord_get_barre_fret(Basic_guitar_chord* a)
    {
        return ((int*)a)[22];
    }

    internal unsafe static int Basic_guitar_chord_get_barre_gstring(Basic_guitar_chord* a)
    {
        return ((int*)a)[23];
    }

    /// <summary>
    /// Start fret is slot 18, end fret is slot 19, and the note count is slot 26.
    /// </summary>
    internal unsafe static int Basic_guitar_chord_get_start_fret(Basic_guitar_chord* a)
    {
        return ((int*)a)[18];
    }

    internal unsafe static int Basic_guitar_chord_get_end_fret(Basic_guitar_chord* a)
    {
        return ((int*)a)[19];
    }

    internal unsafe static int Basic_guitar_chord_get_num_notes(Basic_guitar_chord* a)
    {
        return ((int*)a)[26];
    }

    /// <summary>
    /// Each predicate's destroy method casts down to its base and calls the base's destroy, ending
    /// at Chord_predicate_destroy.
    /// </summary>
    internal unsafe static void Guitar_chord_destroy(Guitar_chord* chord_ptr)
    {
        Basic_guitar_chord_destroy((Basic_guitar_chord*)chord_ptr);
    }

    /// <summary>
    /// Packs the class id into the low byte and arg1 into the next byte. For example, class 5 with
    /// arg1 3 gives 5 | (3 &lt;&lt; 8) = 773. Each argument keeps only its low 8 bits, so -1 packs
    /// as 255.
    /// </summary>
    internal unsafe static int Chord_predicate_make_id(Chord_predicate* a, int cls_id, int arg1)
    {
        int result = (cls_id & 0xFF) | ((arg1 & 0xFF) << 8);
        return result;
    }

    /// <summary>
    /// Three-argument form. Class 5, arg1 1, arg2 40 gives 5 + 256 + 40·65536 = 2621701. Values
    /// differing only above bit 7 produce the same id.
    /// </summary>
    internal unsafe static int Chord_predicate_make_id(Chord_predicate* a, int cls_id, int arg1, int arg2)
    {
        int result = (cls_id & 0xFF) | ((arg1 & 0xFF) << 8) | ((arg2 & 0xFF) << 16);
        return result;
    }

    /// <summary>
    /// The base predicate always reports true here, while Mutable_chord_predicate_is_immutable
    /// always reports false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Chord_predicate_is_immutable(Chord_predicate* _Unnamed_0)
    {
        bool result = true;
        return result;
    }

    /// <summary>
    /// Constructing a base predicate writes nothing and returns the same pointer.
    /// </summary>
    internal unsafe static Chord_predicate* Chord_predicate_construct(Chord_predicate* chord_peditate)
    {
        Chord_predicate* result = chord_peditate;
        return result;
    }

    /// <summary>
    /// The default shape check accepts every shape.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Chord_predicate_check_shape_default(Chord_predicate* _Unnamed_0, ShapePtr* chord_shape)
    {
        bool result = true;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Mutable_chord_predicate_is_immutable(Mutable_chord_predicate* _Unnamed_0)
    {
        bool result = false;
        return result;
    }

    internal unsafe static int Chord_top_note_degree_get_degree(Chord_top_note_degree* a)
    {
        return ((int*)a)[1];
    }

    /// <summary>
    /// Mode is int slot 1 and the reference pitch is slot 2. The Fret_predicate accessors below use
    /// the same two slots for mode and reference fret.
    /// </summary>
    internal unsafe static Note_pitch_predicate.Mode Note_pitch_predicate_get_mode(Note_pitch_predicate* a)
    {
        Note_pitch_predicate.Mode result = (Note_pitch_predicate.Mode)((int*)a)[1];
        return result;
    }

    internal unsafe static void Note_pitch_predicate_set_mode(Note_pitch_predicate* a, Note_pitch_predicate.Mode mode_val)
    {
        ((int*)a)[1] = (int)mode_val;
    }

    internal unsafe static int Note_pitch_predicate_get_ref_pitch(Note_pitch_predicate* a)
    {
        return ((int*)a)[2];
    }

    internal unsafe static void Note_pitch_predicate_set_ref_pitch(Note_pitch_predicate* a, int ref_pitch_val)
    {
        ((int*)a)[2] = ref_pitch_val;
    }

    internal unsafe static void Mutable_chord_predicate_destroy(Mutable_chord_predicate* a)
    {
        Chord_predicate_destroy((Chord_predicate*)a);
    }

    internal unsafe static void Note_pitch_predicate_destroy(Note_pitch_predicate* a)
    {
        Mutable_chord_predicate_destroy((Mutable_chord_predicate*)a);
    }

    /// <summary>
    /// Only the chord's top note is considered. The bass variant below returns the bass note
    /// instead.
    /// </summary>
    internal unsafe static NotePtr* Top_note_pitch_predicate_get_chord_note(Top_note_pitch_predicate* a, Guitar_chord* chord)
    {
        NotePtr* result = Basic_guitar_chord_get_top_note((Basic_guitar_chord*)chord);
        return result;
    }

    /// <summary>
    /// Class id 5, mode and reference pitch packed by the three-argument Chord_predicate_make_id.
    /// The bass, start-fret and end-fret variants use ids 6, 7 and 8.
    /// </summary>
    internal unsafe static int Top_note_pitch_predicate_get_id(Top_note_pitch_predicate* a)
    {
        int result = Chord_predicate_make_id((Chord_predicate*)a, 5, (int)Note_pitch_predicate_get_mode((Note_pitch_predicate*)a), Note_pitch_predicate_get_ref_pitch((Note_pitch_predicate*)a));
        return result;
    }

    internal unsafe static void Top_note_pitch_predicate_destroy(Top_note_pitch_predicate* a)
    {
        Note_pitch_predicate_destroy((Note_pitch_predicate*)a);
    }

    internal unsafe static NotePtr* Bass_note_pitch_predicate_get_chord_note(Bass_note_pitch_predicate* a, Guitar_chord* chord)
    {
        NotePtr* result = Basic_guitar_chord_get_bass_note((Basic_guitar_chord*)chord);
        return result;
    }

    internal unsafe static int Bass_note_pitch_predicate_get_id(Bass_note_pitch_predicate* a)
    {
        int result = Chord_predicate_make_id((Chord_predicate*)a, 6, (int)Note_pitch_predicate_get_mode((Note_pitch_predicate*)a), Note_pitch_predicate_get_ref_pitch((Note_pitch_predicate*)a));
        return result;
    }

    internal unsafe static void Bass_note_pitch_predicate_destroy(Bass_note_pitch_predicate* a)
    {
        Note_pitch_predicate_destroy((Note_pitch_predicate*)a);
    }

    /// <summary>
    /// Writes the reference pitch to int slot 2, the same slot Note_predicate_check tests against
    /// -1.
    /// </summary>
    internal unsafe static void Note_predicate_set_ref_pitch(Note_predicate* a, int val)
    {
        ((int*)a)[2] = val;
    }

    internal unsafe static int Note_predicate_get_ref_pitch(Note_predicate* a)
    {
        return ((int*)a)[2];
    }

    /// <summary>
    /// A reference pitch of -1 disables the check and accepts any chord. Otherwise slot 1 chooses
    /// the note: 0 means the top note and any other value the bass note.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Note_predicate_check(Note_predicate* a, Guitar_chord* chord)
    {
        bool result;
        if (((int*)a)[2] == -1)
        {
            result = true;
        }
        else
        {
            int num = ((((int*)a)[1] == 0) ? Chord_note_get_pitch((Chord_note*)NotePtr_Get(Basic_guitar_chord_get_top_note((Basic_guitar_chord*)chord))) : Chord_note_get_pitch((Chord_note*)NotePtr_Get(Basic_guitar_chord_get_bass_note((Basic_guitar_chord*)chord))));
            int num2 = num;
            // Pitches match in any octave. Pitch 52 against reference 40 gives 12 % 12 == 0, so
            // true, while pitch 45 gives 5 and is rejected.
            result = (num2 - ((int*)a)[2]) % 12 == 0;
        }

        return result;
    }

    /// <summary>
    /// Slot 1 chooses the bass-note id when nonzero, else the top-note id. Only the reference pitch
    /// is packed in as the second byte.
    /// </summary>
    internal unsafe static int Note_predicate_get_id(Note_predicate* a)
    {
        int result = Chord_predicate_make_id((Chord_predicate*)a, (int)((((int*)a)[1] != 0) ? Chord_predicate_id.Id_bass_note_predicate : Chord_predicate_id.Id_top_note_predicate), ((int*)a)[2]);
        return result;
    }

    internal unsafe static void Note_predicate_destroy(Note_predicate* a)
    {
        Mutable_chord_predicate_destroy((Mutable_chord_predicate*)a);
    }

    internal unsafe static void Top_note_predicate_destroy(Top_note_predicate* _Unnamed_0)
    {
        Note_predicate_destroy((Note_predicate*)_Unnamed_0);
    }

    internal unsafe static void Bass_note_predicate_destroy(Bass_note_predicate* _Unnamed_0)
    {
        Note_predicate_destroy((Note_predicate*)_Unnamed_0);
    }

    internal unsafe static Fret_predicate.Mode Fret_predicate_get_mode(Fret_predicate* a)
    {
        Fret_predicate.Mode result = (Fret_predicate.Mode)((int*)a)[1];
        return result;
    }

    internal unsafe static void Fret_predicate_set_mode(Fret_predicate* a, Fret_predicate.Mode mode_val)
    {
        ((int*)a)[1] = (int)mode_val;
    }

    internal unsafe static int Fret_predicate_get_ref_fret(Fret_predicate* a)
    {
        return ((int*)a)[2];
    }

    internal unsafe static void Fret_predicate_set_ref_fret(Fret_predicate* a, int ref_fret_val)
    {
        ((int*)a)[2] = ref_fret_val;
    }

    internal unsafe static void Fret_predicate_destroy(Fret_predicate* a)
    {
        Mutable_chord_predicate_destroy((Mutable_chord_predicate*)a);
    }

    /// <summary>
    /// The chord's start fret is what fret-predicate modes compare against. The end-fret variant
    /// below reads the end fret instead.
    /// </summary>
    internal unsafe static int Start_fret_predicate_get_chord_fret(Start_fret_predicate* _Unnamed_0, Guitar_chord* chord)
    {
        int result = Basic_guitar_chord_get_start_fret((Basic_guitar_chord*)chord);
        return result;
    }

    internal unsafe static int Start_fret_predicate_get_id(Start_fret_predicate* a)
    {
        int result = Chord_predicate_make_id((Chord_predicate*)a, 7, (int)Fret_predicate_get_mode((Fret_predicate*)a), Fret_predicate_get_ref_fret((Fret_predicate*)a));
        return result;
    }

    internal unsafe static void Start_fret_predicate_destroy(Start_fret_predicate* a)
    {
        Fret_predicate_destroy((Fret_predicate*)a);
    }

    internal unsafe static int End_fret_predicate_get_chord_fret(End_fret_predicate* a, Guitar_chord* chord)
    {
        int result = Basic_guitar_chord_get_end_fret((Basic_guitar_chord*)chord);
        return result;
    }

    internal unsafe static int End_fret_predicate_get_id(End_fret_predicate* a)
    {
        int result = Chord_predicate_make_id((Chord_predicate*)a, 8, (int)Fret_predicate_get_mode((Fret_predicate*)a), Fret_predicate_get_ref_fret((Fret_predicate*)a));
        return result;
    }

    internal unsafe static void End_fret_predicate_destroy(End_fret_predicate* a)
    {
        Fret_predicate_destroy((Fret_predicate*)a);
    }

    /// <summary>
    /// The string count is int slot 10. Tuning pitches are kept from slot 3 onward.
    /// </summary>
    internal unsafe static int Guitar_get_num_gstrings(Guitar* guitar_ptr)
    {
        return ((int*)guitar_ptr)[10];
    }

    /// <summary>
    /// The count is written first, and the loop bound is then read back from that slot. Six pitches
    /// fill slots 3 to 8.
    /// </summary>
    internal unsafe static void Guitar_set_tuning(Guitar* a, int* pitches, int num_pitches)
    {
        ((int*)a)[10] = num_pitches;
        int num = 0;
        while (num < ((int*)a)[10])
        {
            ((int*)a)[3 + num] = ((int*)pitches)[num];
            num++;
        }
    }

    /// <summary>
    /// Always 12. Guitar_set_num_frets uses it as the fallback when given a value of 0 or below.
    /// </summary>
    internal unsafe static int Guitar_get_default_num_frets(Guitar* _Unnamed_0)
    {
        int result = 12;
        return result;
    }

    internal unsafe static int Guitar_get_num_frets(Guitar* guitar_ptr)
    {
        return ((int*)guitar_ptr)[1];
    }

    internal unsafe static void Guitar_set_num_frets(Guitar* guitar_ptr, int val)
    {
        // Zero or negative fret counts fall back to the default of 12 from Guitar_get_default_num_frets.
        int num = ((val > 0) ? val : Guitar_get_default_num_frets(guitar_ptr));
        ((int*)guitar_ptr)[1] = num;
    }

    /// <summary>
    /// The capo is int slot 11 and is stored without any range check.
    /// </summary>
    internal unsafe static int Guitar_get_capo(Guitar* guitar_ptr)
    {
        return ((int*)guitar_ptr)[11];
    }

    internal unsafe static void Guitar_set_capo(Guitar* a, int val)
    {
        ((int*)a)[11] = val;
    }

    /// <summary>
    /// A span is stored only if it is below the current fret count. With 12 frets, 4 is stored and
    /// returns true, while 12 is rejected and returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Guitar_set_max_chord_span(Guitar* a, int span)
    {
        bool result;
        // Only an upper bound is checked; span is stored as given otherwise.
        if (span < Guitar_get_num_frets(a))
        {
            ((int*)a)[2] = span;
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Writes the address of the table at byte offset 48 inside the object into *tuning_val, as a
    /// 4-byte int. No pitches are copied.
    /// </summary>
    internal unsafe static void Classical_guitar_get_standard_tuning(Classical_guitar* a, int** tuning_val)
    {
        ((int*)tuning_val)[0] = (int)((nint)a + 48);
    }

    /// <summary>
    /// The generator's slot 0 holds its guitar pointer. All of the setters below work through it.
    /// </summary>
    internal unsafe static Guitar* Chord_generator_get_guitar(Chord_generator* a)
    {
        return (Guitar*)(int)((int*)a)[0];
    }

    internal unsafe static void Chord_generator_set_num_frets(Chord_generator* cardgen_ptr, int val)
    {
        // Compares fret count before and after the write because Guitar_set_num_frets may replace a non-positive
        // value with the default; chords are regenerated only when the stored count really
        // changes.
        int num3 = Guitar_get_num_frets((Guitar*)((int*)cardgen_ptr)[0]);
        Guitar_set_num_frets((Guitar*)((int*)cardgen_ptr)[0], val);
        int num2 = Guitar_get_num_frets((Guitar*)((int*)cardgen_ptr)[0]);
        int num = num2;
        if (num3 != num)
        {
            Chord_generator_generate_chords((Chord_generator*)cardgen_ptr);
        }
    }

    /// <summary>
    /// Chords are regenerated only when the new capo differs from the old one. Setting the same
    /// capo twice regenerates nothing.
    /// </summary>
    internal unsafe static void Chord_generator_set_capo(Chord_generator* a, int val)
    {
        int num2 = Guitar_get_capo((Guitar*)((int*)a)[0]);
        Guitar_set_capo((Guitar*)((int*)a)[0], val);
        if (num2 != val)
        {
            Chord_generator_generate_chords((Chord_generator*)a);
        }
    }

    internal unsafe static int Chord_generator_get_capo(Chord_generator* a)
    {
        return Guitar_get_capo((Guitar*)((int*)a)[0]);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Chord_generator_set_max_chord_span(Chord_generator* a, int span)
    {
        bool result;
        // The span is accepted only while below the fret count; on rejection the guitar is
        // untouched and no regeneration happens.
        if (Guitar_set_max_chord_span((Guitar*)((int*)a)[0], span))
        {
            Chord_generator_generate_chords((Chord_generator*)a);
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Byte 0 is the valid flag. While it is 0, the first read filters and sorts the chords and
    /// then sets it to 1, so later reads return the vector at offset 44 as it is.
    /// </summary>
    internal unsafe static GuitarChordVector* Guitar_chord_coln_get_chords(Guitar_chord_coln* a)
    {
        if (((sbyte*)a)[0] == 0)
        {
            Guitar_chord_coln_filter_and_sort((Guitar_chord_coln*)a);
            ((sbyte*)a)[0] = 1;
        }

        GuitarChordVector* result = (GuitarChordVector*)((nint)a + 44);
        return result;
    }

    /// <summary>
    /// The predicate vector sits at byte offset 16.
    /// </summary>
    internal unsafe static int Guitar_chord_coln_get_num_predicates(Guitar_chord_coln* a)
    {
        return (int)PredicateVector_Size((std.PredicateVector*)((nint)a + 16));
    }

    /// <summary>
    /// The valid flag is cleared before the predicate is handed out, because the caller may change
    /// it and the sorted chords must then be rebuilt.
    /// </summary>
    internal unsafe static Chord_predicate* Guitar_chord_coln_get_mutable_predicate(Guitar_chord_coln* a, int idx)
    {
        ((sbyte*)a)[0] = 0;
        Chord_predicate* result = (Chord_predicate*)(int)((int*)PredicateVector_At((std.PredicateVector*)((nint)a + 16), (uint)idx))[0];
        return result;
    }

    /// <summary>
    /// Storing the same pointer again does nothing and keeps the cached order. A different pointer
    /// first has the old predicate at idx deleted and then takes its slot.
    /// </summary>
    internal unsafe static void Guitar_chord_coln_set_predicate(Guitar_chord_coln* a, int idx, Chord_predicate* predicate)
    {
        if ((int)(nint)predicate == ((int*)PredicateVector_At((std.PredicateVector*)((nint)a + 16), (uint)idx))[0])
        {
            return;
        }

        Guitar_chord_coln_delete_predicate(a, idx);
        ((int*)PredicateVector_At((std.PredicateVector*)((nint)a + 16), (uint)idx))[0] = (int)predicate;
        // Any new content of the slot, null included, forces a rebuild on the next access.
        ((sbyte*)a)[0] = 0;
    }
}
