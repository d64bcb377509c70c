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
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aiq()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool air()
    {
        return __native_dllmain_reason == 1u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ais()
    {
        return __native_dllmain_reason == 0u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ait()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool aiu()
    {
        bool result;
        if (__native_dllmain_reason != uint.MaxValue)
        {
            if (__native_vcclrit_reason == uint.MaxValue)
            {
                // With only native DllMain state known, the result is true unless the reason is 1
                // or 0.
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

    internal unsafe static int aiv(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aiy()
    {
        // Startup is needed when one path has not run yet, or when the other has not run and
        // native startup state is still 0.
        return (aiw() && !lz) || (aix() && !mb && (int)__native_startup_state == 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool aiz()
    {
        return ma;
    }

    internal unsafe static void ajb()
    {
        lr = 0;
    }

    internal unsafe static void ajc()
    {
        value = 0;
    }

    internal static void ajd()
    {
        flag = false;
    }

    internal unsafe static void aje()
    {
        firstState = (f.Progress.State)0;
    }

    internal unsafe static void ajf()
    {
        secondState = (f.Progress.State)0;
    }

    internal unsafe static void ajg()
    {
        thirdState = (f.Progress.State)0;
    }

    internal unsafe static void ajh()
    {
        fourthState = (f.Progress.State)0;
    }

    internal unsafe static void ajj(f.LanguageSupport* a)
    {
        ajz((i*)(void*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        aja();
    }

    [DebuggerStepThrough]
    internal unsafe static void ajn(f.LanguageSupport* a)
    {
        ajz((i*)(void*)a, "The C++ module failed to load during registration for the unload events.\n");
        bzz(new EventHandler(ajs));
    }

    internal static void ajp()
    {
        _app_exit_callback();
    }

    internal unsafe static int ajq(void* cookie)
    {
        _exit_callback();
        lz = false;
        // C runtime exit runs only if mk marks that it was started, and the startup state then
        // returns to 0.
        if (mk)
        {
            _cexit();
            __native_startup_state = (__enative_startup_state)0;
            mk = false;
        }

        mb = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void ajs(object source, EventArgs arguments)
    {
        // Runs the app-exit callback at most once: lr must be set and the exchange lets only the
        // first caller through. The last module instance, by the instance counter, also runs ajr.
        if (lr != 0 && Interlocked.Exchange(ref value, 1) == 0)
        {
            bool num = Interlocked.Decrement(ref counter) == 0;
            _app_exit_callback();
            if (num)
            {
                ajr();
            }
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void ajt(f.LanguageSupport* a, Exception innerException)
    {
        try
        {
            // Decrement first so that whether this was the last instance is known before the
            // callback runs.
            bool num = Interlocked.Decrement(ref counter) == 0;
            ajp();
            if (num)
            {
                ajr();
            }
        }
        catch (Exception ex)
        {
            // Failures during cleanup are reported together with the exception that caused the
            // load failure.
            bzy(innerException, ex);
        }
        catch
        {
            bzy(innerException, null);
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void aju(f.LanguageSupport* a)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            ajz((i*)(void*)a, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref counter);
                flag = true;
            }

            // Error text set above stays in the handle and is what aka returns if this step
            // throws.
            ajo(a);
        }
        catch (Exception ex2)
        {
            if (flag)
            {
                ajt(a, ex2);
            }

            // Reports the message stored in the handle together with the exception.
            bzw(aka((i*)(void*)a), ex2);
        }
        catch
        {
            if (flag)
            {
                ajt(a, null);
            }

            bzw(aka((i*)(void*)a), null);
        }
    }

    internal unsafe static f.LanguageSupport* ajv(f.LanguageSupport* a)
    {
        ajx((i*)(void*)a);
        return a;
    }

    internal unsafe static void ajw(f.LanguageSupport* a)
    {
        ajy((i*)(void*)a);
    }

    [DebuggerStepThrough]
    internal unsafe static i* ajx(i* a)
    {
        // Allocates an empty handle and stores it in the first int of a; ajy must later free it
        // and zeroes the slot.
        var handle = GCHandle.Alloc(null);
        IntPtr value = GCHandle.ToIntPtr(handle);
        *(int*)a = (int)value;

        return a;
    }

    [DebuggerStepThrough]
    internal unsafe static void ajy(i* a)
    {
        // Assumes a handle produced by ajx; the slot is reset to 0 after freeing.
        IntPtr value = new IntPtr(*(int*)a);
        ((GCHandle)value).Free();
        *(int*)a = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static i* ajz(i* a, string t)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle val = (GCHandle)value;
        val.Target = t;

        return a;
    }

    internal unsafe static string aka(i* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle val = (GCHandle)value;
        return (string)val.Target;
    }

    [SpecialName]
    internal unsafe static _Container_base_aux* ake(_Container_base_aux* a, _Container_base_aux* b)
    {
        return a;
    }

    internal unsafe static sbyte* akg(logic_error* a)
    {
        sbyte* result = cae((ag*)((nint)a + 12));
        return result;
    }

    internal unsafe static sbyte* akl(runtime_error* a)
    {
        sbyte* result = cae((ag*)((nint)a + 12));
        return result;
    }

    internal unsafe static void _AtModuleExit_m(delegate*<void> pf)
    {
        // Registration failure ends the process, since cleanup could not otherwise be guaranteed.
        if (_atexit_m_appdomain(pf) != 0)
        {
            abort();
        }
    }

    internal unsafe static _Fac_node* akt(_Fac_node* a, _Fac_node* _Nextarg, locale.facet* _Facptrarg)
    {
        ((int*)a)[0] = (int)_Nextarg;
        ((int*)a)[1] = (int)_Facptrarg;
        return a;
    }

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
                cag(item);
                flag = true;
            }

            // Pops and frees facet nodes until the list is empty; the lock taken by cag is
            // released in the finally only if it was actually taken.
            while (og != null)
            {
                _Fac_node* ptr = og;
                og = (_Fac_node*)((int*)ptr)[0];
                akv(ptr, 1u);
            }
        }
        finally
        {
            if (flag)
            {
                cah(item);
            }
        }
    }

    internal unsafe static void* akv(_Fac_node* a, uint b)
    {
        aku(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }

        return a;
    }

    internal unsafe static void akw(locale.facet* a)
    {
        // The cleanup routine is registered only when the list is empty, normally once, before the
        // first node is pushed.
        if (og == null)
        {
            _AtModuleExit_m(&_Fac_tidy_m);
        }

        _Fac_node* ptr = (_Fac_node*)@new(8u);
        _Fac_node* result;
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                ((int*)ptr)[0] = (int)og;
                ((int*)ptr)[1] = (int)a;
                result = ptr;
            }
            else
            {
                result = null;
            }

            flag = true;
        }
        finally
        {
            // Frees the node if an exception left the push unfinished.
            if (!(flag))
            {
                delete((void*)ptr);
            }
        }

        // New nodes are pushed at the head, so tidy frees them in reverse order of registration.
        og = result;
    }

    [SpecialName]
    internal unsafe static bb* akx(bb* a, bb* b)
    {
        return a;
    }

    [DebuggerStepThrough]
    internal unsafe static ValueType akz()
    {
        if (handle != null)
        {
            IntPtr value = new IntPtr(handle);
            return GCHandle.FromIntPtr(value);
        }

        return null;
    }

    [DebuggerStepThrough]
    internal unsafe static void ala(object value)
    {
        handle = null;
        alb(value);
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ale()
    {
        return alc() != null;
    }

    [DebuggerStepThrough]
    internal unsafe static void alf()
    {
        // Creates the lock object and resets the reference count only when none exists yet; every
        // call then adds one reference.
        if (!(ale()))
        {
            object value = new object();

            handle = null;
            alb(value);

            handleCount = 0;
        }

        handleCount++;
    }

    [DebuggerStepThrough]
    internal static void alg()
    {
        handleCount--;
        // The lock object is dropped when the last reference is released.
        if (handleCount == 0)
        {
            ald();
        }
    }

    [DebuggerStepThrough]
    internal static void alh()
    {
        Monitor.Enter(alc());
    }

    [DebuggerStepThrough]
    internal static void ali()
    {
        Monitor.Exit(alc());
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool alj()
    {
        bool result = false;
        if (ale())
        {
            Monitor.Enter(alc());
            result = true;
        }

        return result;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool alk()
    {
        bool result = false;
        if (ale())
        {
            Monitor.Exit(alc());
            result = true;
        }

        return result;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool all()
    {
        alf();
        return ale();
    }

    [DebuggerStepThrough]
    internal static void alm()
    {
        handleCount--;
        if (handleCount == 0)
        {
            ald();
        }
    }

    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        // The exit table holds 128 bytes as 32 entries of 4 bytes, with begin equal to end when
        // empty. The begin pointer is stored encoded.
        if (all() == true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            pv = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            pw = pv;
            pu = 32u;
            result = 1;
        }

        return result;
    }

    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (all() == true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        // Always reports success, even when the lock could not be set up.
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle aln()
    {
        return typeof(f.ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> alo(delegate*<void*> methodToken)
    {
        ModuleHandle module = aln();
        // The delegate's value is treated as a metadata token and resolved to a callable pointer
        // in this module.
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
        IntPtr functionPointer = method.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }

    internal unsafe static void* @new(uint _Unnamed_0, void* _Where)
    {
        return _Where;
    }

    internal unsafe static void delete(void* _Unnamed_0, void* _Unnamed_1)
    {
    }

    internal unsafe static _Aux_cont* alp(_Aux_cont* a, _Container_base_aux* _Pcont)
    {
        ((int*)a)[0] = (int)_Pcont;
        return a;
    }

    internal unsafe static _Container_base_aux* alq(_Aux_cont* a)
    {
        _Container_base_aux* result = (_Container_base_aux*)(int)((int*)a)[0];
        return result;
    }

    internal unsafe static _Container_base_aux* ake(_Container_base_aux* a)
    {
        return a;
    }

    internal unsafe static void alr(_Container_base_aux* _Unnamed_0)
    {
    }

    internal unsafe static _Iterator_base_aux* als(_Iterator_base_aux* a)
    {
        ((int*)a)[0] = 0;
        return a;
    }

    internal unsafe static void alt(_Iterator_base_aux* a, _Container_base_aux* _Pcont)
    {
        ((int*)a)[0] = ((int*)_Pcont)[0];
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool alv(_Iterator_base_aux* a, _Iterator_base_aux* _Other)
    {
        bool result = ((int*)a)[0] == ((int*)_Other)[0];
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool alw(_Iterator_base_aux* a)
    {
        bool result = ((int*)a)[0] != 0;
        return result;
    }

    internal unsafe static uint ama(Chord_shape_note* chord_shape_note_ptr)
    {
        return (uint)((int*)chord_shape_note_ptr)[0];
    }

    internal unsafe static int amb(Chord_shape_note* chord_shape_note_ptr)
    {
        return ((int*)chord_shape_note_ptr)[1];
    }

    internal unsafe static int amc(Chord_note* chord_note_ptr)
    {
        return ((int*)chord_note_ptr)[1];
    }

    internal unsafe static char* amd(Chord_shape* chord_shape_ptr)
    {
        char* result = cam((dd*)((nint)chord_shape_ptr + 32));
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ame(Chord_shape* chord_shape_ptr)
    {
        bool result = ((byte*)chord_shape_ptr)[84] != 0;
        return result;
    }

    internal unsafe static char* amf(Chord_shape* chord_shape_ptr)
    {
        char* result = cam(aqy((dn*)((nint)chord_shape_ptr + 60), 0u));
        return result;
    }

    internal unsafe static int amg(Chord_shape_mgr* chord_shape_mgr_ptr)
    {
        return (int)aqz((dp*)chord_shape_mgr_ptr);
    }

    internal unsafe static cm* amh(Chord_shape_mgr* chord_shape_mgr_ptr, int idx)
    {
        cm* result = ara((dp*)chord_shape_mgr_ptr, (uint)idx);
        return result;
    }

    internal unsafe static int ami(Guitar_chord_note* chord_note_ptr)
    {
        return ((int*)chord_note_ptr)[3];
    }

    internal unsafe static int amj(Guitar_chord_note* chord_note_ptr)
    {
        return ((int*)chord_note_ptr)[2];
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool amk(Guitar_chord_note* chord_note_ptr)
    {
        bool result = ((byte*)chord_note_ptr)[16] != 0;
        return result;
    }

    internal unsafe static int aml(Basic_guitar_chord* a)
    {
        return ((int*)a)[21];
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool amo(Basic_guitar_chord* a)
    {
        // Field 22 counts something per chord; any positive value means true.
        bool result = ((int*)a)[22] > 0;
        return result;
    }

    internal unsafe static int amp(Basic_guitar_chord* a)
    {
        return ((int*)a)[22];
    }

    internal unsafe static int amq(Basic_guitar_chord* a)
    {
        return ((int*)a)[23];
    }

    internal unsafe static int amr(Basic_guitar_chord* a)
    {
        return ((int*)a)[18];
    }

    internal unsafe static int ams(Basic_guitar_chord* a)
    {
        return ((int*)a)[19];
    }

    internal unsafe static int amt(Basic_guitar_chord* a)
    {
        return ((int*)a)[26];
    }

    internal unsafe static void amv(Guitar_chord* chord_ptr)
    {
        amu((Basic_guitar_chord*)chord_ptr);
    }

    internal unsafe static int amw(Chord_predicate* a, int cls_id, int arg1)
    {
        // Packs the class id into bits 0-7 and the argument into bits 8-15. Each value is masked
        // to one byte, so only its low eight bits are kept; a reference of -1 is stored as 0xFF.
        // Example: class 5, argument 3 gives 0x0305.
        int result = (cls_id & 0xFF) | ((arg1 & 0xFF) << 8);
        return result;
    }

    internal unsafe static int amw(Chord_predicate* a, int cls_id, int arg1, int arg2)
    {
        // Same packing with a third byte: class 7, mode 1, fret 4 gives 0x040107.
        int result = (cls_id & 0xFF) | ((arg1 & 0xFF) << 8) | ((arg2 & 0xFF) << 16);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool amy(Chord_predicate* _Unnamed_0)
    {
        bool result = true;
        return result;
    }

    internal unsafe static Chord_predicate* amz(Chord_predicate* chord_peditate)
    {
        Chord_predicate* result = chord_peditate;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ana(Chord_predicate* _Unnamed_0, cm* chord_shape)
    {
        bool result = true;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool anc(Mutable_chord_predicate* _Unnamed_0)
    {
        bool result = false;
        return result;
    }

    internal unsafe static int anf(Chord_top_note_degree* a)
    {
        return ((int*)a)[1];
    }

    internal unsafe static Note_pitch_predicate.Mode anh(Note_pitch_predicate* a)
    {
        Note_pitch_predicate.Mode result = (Note_pitch_predicate.Mode)((int*)a)[1];
        return result;
    }

    internal unsafe static void ani(Note_pitch_predicate* a, Note_pitch_predicate.Mode mode_val)
    {
        ((int*)a)[1] = (int)mode_val;
    }

    internal unsafe static int anj(Note_pitch_predicate* a)
    {
        return ((int*)a)[2];
    }

    internal unsafe static void ank(Note_pitch_predicate* a, int ref_pitch_val)
    {
        ((int*)a)[2] = ref_pitch_val;
    }

    internal unsafe static void ann(Mutable_chord_predicate* a)
    {
        amx((Chord_predicate*)a);
    }

    internal unsafe static void ano(Note_pitch_predicate* a)
    {
        ann((Mutable_chord_predicate*)a);
    }

    internal unsafe static cy* anr(Top_note_pitch_predicate* a, Guitar_chord* chord)
    {
        cy* result = amn((Basic_guitar_chord*)chord);
        return result;
    }

    internal unsafe static int ant(Top_note_pitch_predicate* a)
    {
        int result = amw((Chord_predicate*)a, 5, (int)anh((Note_pitch_predicate*)a), anj((Note_pitch_predicate*)a));
        return result;
    }

    internal unsafe static void anv(Top_note_pitch_predicate* a)
    {
        ano((Note_pitch_predicate*)a);
    }

    internal unsafe static cy* anx(Bass_note_pitch_predicate* a, Guitar_chord* chord)
    {
        cy* result = amm((Basic_guitar_chord*)chord);
        return result;
    }

    internal unsafe static int anz(Bass_note_pitch_predicate* a)
    {
        int result = amw((Chord_predicate*)a, 6, (int)anh((Note_pitch_predicate*)a), anj((Note_pitch_predicate*)a));
        return result;
    }

    internal unsafe static void aob(Bass_note_pitch_predicate* a)
    {
        ano((Note_pitch_predicate*)a);
    }

    internal unsafe static void aod(Note_predicate* a, int val)
    {
        ((int*)a)[2] = val;
    }

    internal unsafe static int aoe(Note_predicate* a)
    {
        return ((int*)a)[2];
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool aof(Note_predicate* a, Guitar_chord* chord)
    {
        bool result;
        // A reference of -1 disables the predicate, so every chord passes.
        if (((int*)a)[2] == -1)
        {
            result = true;
        }
        else
        {
            // Reads pitch from the top note when field [1] is zero, otherwise from the bass note;
            // field [1] therefore selects top versus bass for this predicate.
            int num = ((((int*)a)[1] == 0) ? amc((Chord_note*)arb(amn((Basic_guitar_chord*)chord))) : amc((Chord_note*)arb(amm((Basic_guitar_chord*)chord))));
            int num2 = num;
            // Matches any octave of the reference pitch: a note of 26 against a reference of 2
            // gives 24 % 12 == 0. A negative difference still yields 0 when it is a multiple of
            // 12, so order of subtraction does not matter.
            result = (num2 - ((int*)a)[2]) % 12 == 0;
        }

        return result;
    }

    internal unsafe static int aog(Note_predicate* a)
    {
        // Packs the same top/bass choice into the id: field [1] nonzero gives the bass-note id,
        // zero the top-note id, with the reference pitch as the second byte.
        int result = amw((Chord_predicate*)a, (int)((((int*)a)[1] != 0) ? Chord_predicate_id.Id_bass_note_predicate : Chord_predicate_id.Id_top_note_predicate), ((int*)a)[2]);
        return result;
    }

    internal unsafe static void aoi(Note_predicate* a)
    {
        ann((Mutable_chord_predicate*)a);
    }

    internal unsafe static void aom(Top_note_predicate* _Unnamed_0)
    {
        aoi((Note_predicate*)_Unnamed_0);
    }

    internal unsafe static void aoq(Bass_note_predicate* _Unnamed_0)
    {
        aoi((Note_predicate*)_Unnamed_0);
    }

    internal unsafe static Fret_predicate.Mode aos(Fret_predicate* a)
    {
        Fret_predicate.Mode result = (Fret_predicate.Mode)((int*)a)[1];
        return result;
    }

    internal unsafe static void aot(Fret_predicate* a, Fret_predicate.Mode mode_val)
    {
        ((int*)a)[1] = (int)mode_val;
    }

    internal unsafe static int aou(Fret_predicate* a)
    {
        return ((int*)a)[2];
    }

    internal unsafe static void aov(Fret_predicate* a, int ref_fret_val)
    {
        ((int*)a)[2] = ref_fret_val;
    }

    internal unsafe static void aox(Fret_predicate* a)
    {
        ann((Mutable_chord_predicate*)a);
    }

    internal unsafe static int aoz(Start_fret_predicate* _Unnamed_0, Guitar_chord* chord)
    {
        int result = amr((Basic_guitar_chord*)chord);
        return result;
    }

    internal unsafe static int apb(Start_fret_predicate* a)
    {
        int result = amw((Chord_predicate*)a, 7, (int)aos((Fret_predicate*)a), aou((Fret_predicate*)a));
        return result;
    }

    internal unsafe static void apd(Start_fret_predicate* a)
    {
        aox((Fret_predicate*)a);
    }

    internal unsafe static int apf(End_fret_predicate* a, Guitar_chord* chord)
    {
        int result = ams((Basic_guitar_chord*)chord);
        return result;
    }

    internal unsafe static int aph(End_fret_predicate* a)
    {
        int result = amw((Chord_predicate*)a, 8, (int)aos((Fret_predicate*)a), aou((Fret_predicate*)a));
        return result;
    }

    internal unsafe static void apj(End_fret_predicate* a)
    {
        aox((Fret_predicate*)a);
    }

    internal unsafe static int apk(Guitar* guitar_ptr)
    {
        return ((int*)guitar_ptr)[10];
    }

    internal unsafe static void apl(Guitar* a, int* pitches, int num_pitches)
    {
        ((int*)a)[10] = num_pitches;
        int num = 0;
        while (num < ((int*)a)[10])
        {
            ((int*)a)[3 + num] = ((int*)pitches)[num];
            num++;
        }
    }

    internal unsafe static int apm(Guitar* _Unnamed_0)
    {
        int result = 12;
        return result;
    }

    internal unsafe static int apn(Guitar* guitar_ptr)
    {
        return ((int*)guitar_ptr)[1];
    }

    internal unsafe static void apo(Guitar* guitar_ptr, int val)
    {
        // Zero or negative fret counts fall back to the default of 12 from apm.
        int num = ((val > 0) ? val : apm(guitar_ptr));
        ((int*)guitar_ptr)[1] = num;
    }

    internal unsafe static int app(Guitar* guitar_ptr)
    {
        return ((int*)guitar_ptr)[11];
    }

    internal unsafe static void apq(Guitar* a, int val)
    {
        ((int*)a)[11] = val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool apr(Guitar* a, int idx)
    {
        bool result;
        // Only an upper bound is checked; idx is stored as given otherwise.
        if (idx < apn(a))
        {
            ((int*)a)[2] = idx;
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    internal unsafe static void aps(Classical_guitar* a, int** tuning_val)
    {
        ((int*)tuning_val)[0] = (int)((nint)a + 48);
    }

    internal unsafe static Guitar* apt(Chord_generator* a)
    {
        return (Guitar*)(int)((int*)a)[0];
    }

    internal unsafe static void apu(Chord_generator* cardgen_ptr, int val)
    {
        // Compares fret count before and after the write because apo may replace a non-positive
        // value with the default; chords are regenerated only when the stored count really
        // changes.
        int num3 = apn((Guitar*)((int*)cardgen_ptr)[0]);
        apo((Guitar*)((int*)cardgen_ptr)[0], val);
        int num2 = apn((Guitar*)((int*)cardgen_ptr)[0]);
        int num = num2;
        if (num3 != num)
        {
            bod((Chord_generator*)cardgen_ptr);
        }
    }

    internal unsafe static void apv(Chord_generator* a, int val)
    {
        int num2 = app((Guitar*)((int*)a)[0]);
        apq((Guitar*)((int*)a)[0], val);
        // Regenerates chords only when the capo value changes, so setting the same value twice
        // does not redo generation.
        if (num2 != val)
        {
            bod((Chord_generator*)a);
        }
    }

    internal unsafe static int apw(Chord_generator* a)
    {
        return app((Guitar*)((int*)a)[0]);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool apy(Chord_generator* a, int idx)
    {
        bool result;
        // The tuning index is accepted only while below the fret count; on rejection the guitar is
        // untouched and no regeneration happens.
        if (apr((Guitar*)((int*)a)[0], idx))
        {
            bod((Chord_generator*)a);
            result = true;
        }
        else
        {
            result = false;
        }

        return result;
    }

    internal unsafe static cz* aqe(Guitar_chord_coln* a)
    {
        // Byte 0 is a "filtered list is current" flag. The collection is rebuilt lazily here on
        // first access after any change, then marked current.
        if (((sbyte*)a)[0] == 0)
        {
            boh((Guitar_chord_coln*)a);
            ((sbyte*)a)[0] = 1;
        }

        cz* result = (cz*)((nint)a + 44);
        return result;
    }

    internal unsafe static int aqh(Guitar_chord_coln* a)
    {
        return (int)ars((std.dt*)((nint)a + 16));
    }

    internal unsafe static Chord_predicate* aqi(Guitar_chord_coln* a, int idx)
    {
        ((sbyte*)a)[0] = 0;
        Chord_predicate* result = (Chord_predicate*)(int)((int*)art((std.dt*)((nint)a + 16), (uint)idx))[0];
        return result;
    }

    internal unsafe static void aqj(Guitar_chord_coln* a, int idx, Chord_predicate* predicate)
    {
        // Assigning the predicate already in the slot is a no-op, so the filtered list is kept.
        if ((int)(nint)predicate == ((int*)art((std.dt*)((nint)a + 16), (uint)idx))[0])
        {
            return;
        }

        // The old predicate in this slot is released before the new pointer is stored.
        apz(a, idx);
        ((int*)art((std.dt*)((nint)a + 16), (uint)idx))[0] = (int)predicate;
        // Any new content of the slot, null included, forces a rebuild on the next access.
        ((sbyte*)a)[0] = 0;
    }
}
