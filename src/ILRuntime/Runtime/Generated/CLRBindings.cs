/*
 * Registers a long, fixed list of binding classes with one ILRuntime AppDomain, so that
 * interpreted code reaching those CLR types can use the generated bindings. Initialize makes one
 * static Register call per line and passes the same domain to every one. Nothing is returned and
 * the class keeps no state: whatever a registration records lives in the domain. The calls run in
 * the listed order with no try or catch, so an exception from any Register call propagates out of
 * Initialize and skips every line after it.
 */
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Generated;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Both methods are static and keep nothing between calls, so all state they affect is held by
    /// the domain passed in. Initializing a second domain means calling Initialize again with that
    /// domain. Initialize has no guard against repeats, so a second call on the same domain repeats
    /// every Register call.
    /// </summary>
    unsafe class CLRBindings
    {


        /// <summary>
        /// Initialize the CLR binding
        /// </summary>
        public static void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Initialize checks nothing itself: a null domain is passed unchanged to every
            // Register call. The UnityEngine.Object binding comes first. Members such as name are
            // declared on Object, so a call like gameObject.name from script code resolves to
            // Object's member rather than GameObject's. That is why base types get their own lines
            // here.
            UnityEngine_Object_Binding.Register(app);
            UnityEngine_Component_Binding.Register(app);
            UnityEngine_Application_Binding.Register(app);
            PlatformUtils_Binding.Register(app);
            TDebug_Binding.Register(app);
            MemoryModity_Binding.Register(app);
            UnityEngine_Screen_Binding.Register(app);
            UnityEngine_Mathf_Binding.Register(app);
            UnityEngine_Resolution_Binding.Register(app);
            // Core library types such as String, GC, Char and Int32 are interleaved with engine
            // and game types, not grouped by namespace or name. To check whether a type already
            // has a binding, search for its binding class name; its position in the list says
            // nothing. In ILRuntime, a CLR member without a registered binding is still reached
            // through reflection, which is slower and allocates more.
            System_String_Binding.Register(app);
            UnityEngine_Color_Binding.Register(app);
            UnityEngine_MonoBehaviour_Binding.Register(app);
            UnityEngine_Time_Binding.Register(app);
            System_GC_Binding.Register(app);
            UnityEngine_Input_Binding.Register(app);
            System_Type_Binding.Register(app);
            UnityEngine_AssetBundle_Binding.Register(app);
            UnityEngine_Material_Binding.Register(app);
            UnityEngine_Shader_Binding.Register(app);
            System_Object_Binding.Register(app);
            TapDB_Binding.Register(app);
            Eint_Binding.Register(app);
            UnityEngine_CanvasGroup_Binding.Register(app);
            System_IO_File_Binding.Register(app);
            UnityEngine_GameObject_Binding.Register(app);
            UnityEngine_PlayerPrefs_Binding.Register(app);
            UnityEngine_Caching_Binding.Register(app);
            System_Char_Binding.Register(app);
            System_Int32_Binding.Register(app);
            // Extension methods are compiled to plain static calls on their declaring class. A
            // script line written as transform.DOMove(target, 1f) becomes a call on
            // ShortcutExtensions, and a chained SetEase becomes a call on TweenSettingsExtensions.
            // Binding these two static classes is what covers that fluent syntax.
            DG_Tweening_ShortcutExtensions_Binding.Register(app);
            DG_Tweening_TweenSettingsExtensions_Binding.Register(app);
            UnityEngine_Debug_Binding.Register(app);
            System_IO_BinaryReader_Binding.Register(app);
            UnityEngine_WWW_Binding.Register(app);
            UnityEngine_WaitForSeconds_Binding.Register(app);
            System_NotSupportedException_Binding.Register(app);
            UnityEngine_AsyncOperation_Binding.Register(app);
            EditorUtils_Binding.Register(app);
            UnityEngine_SceneManagement_SceneManager_Binding.Register(app);
            // Each closed generic type has its own binding class, named from the generic arity and
            // the type arguments. Dictionary<int,int> and a dictionary keyed by int holding script
            // objects are separate lines here. ILTypeInstance stands for instances of types
            // defined in the interpreted scripts. Script code that starts using a new combination,
            // such as Dictionary<int,float>, gets no help from these existing lines.
            System_Collections_Generic_Dictionary_2_Int32_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);
            Efloat_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Int64_Binding.Register(app);
            UnityEngine_AudioSource_Binding.Register(app);
            System_Collections_Generic_List_1_AudioSource_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_AudioClip_Binding.Register(app);
            UnityEngine_AudioClip_Binding.Register(app);
            UnityEngine_AndroidJavaObject_Binding.Register(app);
            UnityEngine_AndroidJavaClass_Binding.Register(app);
            UIViewBase_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_DestroyGCBase_Binding.Register(app);
            DestroyGCBase_Binding.Register(app);
            System_Collections_Generic_List_1_DestroyGCBase_Binding.Register(app);
            System_Collections_Generic_List_1_MonoBehaviour_Binding.Register(app);
            // A foreach over a Dictionary compiles to GetEnumerator, MoveNext, Current and Dispose
            // on the nested Enumerator, then Key and Value on KeyValuePair. That is why each
            // dictionary that is enumerated gets three lines: the dictionary, its nested
            // Enumerator (joined by _Binding_ in the name) and the matching KeyValuePair.
            System_Collections_Generic_Dictionary_2_Int32_String_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_String_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_String_Binding.Register(app);
            // The using statement and foreach over an enumerator that implements IDisposable call
            // Dispose in a finally block. Any such call made through the interface type is
            // resolved against IDisposable.
            System_IDisposable_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding.Register(app);
            System_Enum_Binding.Register(app);
            System_Collections_Generic_List_1_ILTypeInstance_Binding.Register(app);
            System_Array_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int16_Hashtable_Binding.Register(app);
            UnityEngine_TextAsset_Binding.Register(app);
            System_Exception_Binding.Register(app);
            System_Collections_Hashtable_Binding.Register(app);
            System_Collections_Generic_List_1_String_Binding.Register(app);
            TUtilityBase_Binding.Register(app);
            UnityEngine_UI_Text_Binding.Register(app);
            UnityEngine_GUI_Binding.Register(app);
            UnityEngine_Rect_Binding.Register(app);
            UnityEngine_Color32_Binding.Register(app);
            UnityEngine_Camera_Binding.Register(app);
            UnityEngine_Transform_Binding.Register(app);
            UnityEngine_Quaternion_Binding.Register(app);
            System_Collections_Generic_List_1_Vector3_Binding.Register(app);
            UnityEngine_Mesh_Binding.Register(app);
            System_Collections_Generic_List_1_Single_Binding.Register(app);
            UnityEngine_Vector3_Binding.Register(app);
            System_Activator_Binding.Register(app);
            System_Collections_Generic_List_1_Image_Binding.Register(app);
            System_Collections_Generic_List_1_Text_Binding.Register(app);
            System_Collections_Generic_List_1_Part_UpTips_Binding.Register(app);
            System_Collections_Generic_List_1_Part_DropTips_Binding.Register(app);
            System_Collections_Generic_List_1_TextButton_Binding.Register(app);
            TextButton_Binding.Register(app);
            UnityEngine_UI_Graphic_Binding.Register(app);
            UnityEngine_Behaviour_Binding.Register(app);
            System_Collections_Generic_List_1_TextureButton_Binding.Register(app);
            TextureButton_Binding.Register(app);
            UnityEngine_QualitySettings_Binding.Register(app);
            UnityEngine_Resources_Binding.Register(app);
            UnityEngine_Random_Binding.Register(app);
            JavaHelper_Binding.Register(app);
            System_Text_Encoding_Binding.Register(app);
            LitJson_JsonMapper_Binding.Register(app);
            System_Double_Binding.Register(app);
            System_Boolean_Binding.Register(app);
            LoadDllHelper_Binding.Register(app);
            FileBaseUtils_Binding.Register(app);
            MainLauncher_Binding.Register(app);
            System_IO_Directory_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Boolean_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Boolean_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_Boolean_Binding.Register(app);
            System_IO_MemoryStream_Binding.Register(app);
            TUtils_Binding.Register(app);
            System_Byte_Binding.Register(app);
            // FileInfo derives from FileSystemInfo, and members such as FullName and Extension are
            // declared on the base class. A script reading fileInfo.FullName is therefore resolved
            // against FileSystemInfo, which is why both lines are present.
            System_IO_FileInfo_Binding.Register(app);
            System_IO_FileSystemInfo_Binding.Register(app);
            NetUtils_Binding.Register(app);
            // Registering List<CompareItem> covers only the list's own members, such as Add or
            // Count. Members called on the items themselves go through the separate CompareItem
            // line. Neither registration implies the other.
            System_Collections_Generic_List_1_CompareItem_Binding.Register(app);
            CompareItem_Binding.Register(app);
            MD5Compare_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_String_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_String_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding.Register(app);
            // Enumerating dictionary.Values goes through the ValueCollection type and then through
            // that collection's own nested Enumerator. Each nesting level adds another _Binding_
            // segment to the class name, so a values loop needs both lines.
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_Thread_Binding.Register(app);
            System_Collections_Generic_Queue_1_BinaryReader_Binding.Register(app);
            System_DateTime_Binding.Register(app);
            System_Net_IPEndPoint_Binding.Register(app);
            // Delegate types are bound like other classes. Invoking an Action or Action<int> field
            // from script code calls the delegate's Invoke method, and the closed delegate types
            // used are listed one by one here and further down.
            System_Action_Binding.Register(app);
            System_Net_Dns_Binding.Register(app);
            System_Net_IPAddress_Binding.Register(app);
            System_IO_Stream_Binding.Register(app);
            System_Collections_Generic_List_1_BinaryReader_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int16_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_TBigInteger_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_TBigInteger_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_TBigInteger_Binding.Register(app);
            TBigInteger_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Int32_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Dictionary_2_Int32_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Int64_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_Int64_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_Action_Binding.Register(app);
            System_Collections_Generic_List_1_Action_Binding.Register(app);
            Estring_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Action_1_Object_Binding.Register(app);
            // These names refer to the Adaptor type nested in MonoBehaviourAdapter, used as a
            // dictionary value type. The dictionary, its Enumerator and its KeyValuePair follow
            // the same three-line pattern used for plain dictionaries.
            System_Collections_Generic_Dictionary_2_Int32_MonoBehaviourAdapter_Binding_Adaptor_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_MonoBehaviourAdapter_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_MonoBehaviourAdapter_Binding_Adaptor_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Int32_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_Int32_Binding.Register(app);
            System_Collections_Generic_List_1_Byte_Binding.Register(app);
            System_Action_1_Int32_Binding.Register(app);
            System_Buffer_Binding.Register(app);
            System_BitConverter_Binding.Register(app);
            System_Text_StringBuilder_Binding.Register(app);
            System_Collections_Generic_List_1_Object_Binding.Register(app);
            System_Convert_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Byte_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Byte_Int32_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Byte_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_Int32_Binding.Register(app);
            System_Collections_Generic_List_1_List_1_ILTypeInstance_Binding.Register(app);
            System_Int32_Array2_Binding.Register(app);
            System_Int64_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Int32_Array_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_String_Binding.Register(app);
            System_Collections_Generic_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int64_ILTypeInstance_Binding.Register(app);
            System_Single_Binding.Register(app);
            System_Random_Binding.Register(app);
            UnityEngine_UI_Image_Binding.Register(app);
            UnityEngine_RectTransform_Binding.Register(app);
            UnityEngine_Vector2_Binding.Register(app);
            // A Comparison over script objects is the delegate form accepted by List.Sort. Sorting
            // a list of script-defined instances with a lambda creates and invokes this closed
            // delegate type.
            System_Comparison_1_ILTypeInstance_Binding.Register(app);
            System_IO_Path_Binding.Register(app);
            // These lines cover zip reading and writing through SharpZipLib. ZipOutputStream
            // derives from DeflaterOutputStream, so members inherited from the deflater stream are
            // resolved against the separate DeflaterOutputStream line rather than the zip stream's
            // own.
            ICSharpCode_SharpZipLib_Zip_ZipInputStream_Binding.Register(app);
            ICSharpCode_SharpZipLib_Zip_ZipEntry_Binding.Register(app);
            ICSharpCode_SharpZipLib_Zip_ZipOutputStream_Binding.Register(app);
            ICSharpCode_SharpZipLib_Zip_Compression_Streams_DeflaterOutputStream_Binding.Register(app);
            UnityEngine_Keyframe_Binding.Register(app);
            UnityEngine_AnimationCurve_Binding.Register(app);
            System_Text_RegularExpressions_Regex_Binding.Register(app);
            // Texture2D derives from Texture, and properties such as width and height are declared
            // on Texture. Reading tex.width from script code is therefore resolved against the
            // Texture line.
            UnityEngine_Texture2D_Binding.Register(app);
            UnityEngine_Texture_Binding.Register(app);
            UnityEngine_GUIStyle_Binding.Register(app);
            UnityEngine_GUIStyleState_Binding.Register(app);
            UnityEngine_GUILayoutOption_Binding.Register(app);
            UnityEngine_GUILayout_Binding.Register(app);
            // FieldInfo derives from MemberInfo, where Name is declared, so reflection code
            // reading field.Name needs the MemberInfo registration as well.
            System_Reflection_FieldInfo_Binding.Register(app);
            System_Reflection_MemberInfo_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_String_Binding_Enumerator_Binding.Register(app);
            System_Action_1_ILTypeInstance_Binding.Register(app);
            UnityEngine_WaitForEndOfFrame_Binding.Register(app);
            // DownloadHandlerBuffer derives from DownloadHandler, which declares text and data. A
            // request that reads request.downloadHandler.text goes through the DownloadHandler
            // line even when the handler was created as a buffer.
            UnityEngine_Networking_UnityWebRequest_Binding.Register(app);
            UnityEngine_Networking_UploadHandlerRaw_Binding.Register(app);
            UnityEngine_Networking_DownloadHandlerBuffer_Binding.Register(app);
            HttpsOutData_Binding.Register(app);
            UnityEngine_Networking_DownloadHandler_Binding.Register(app);
            System_Action_1_Object_Binding.Register(app);
            System_Collections_ArrayList_Binding.Register(app);
            System_Globalization_CultureInfo_Binding.Register(app);
            System_UInt32_Binding.Register(app);
            System_Collections_IDictionaryEnumerator_Binding.Register(app);
            System_Collections_IEnumerator_Binding.Register(app);
            System_ArgumentOutOfRangeException_Binding.Register(app);
            System_ArgumentNullException_Binding.Register(app);
            System_Environment_Binding.Register(app);
            System_Math_Binding.Register(app);
            System_ValueType_Binding.Register(app);
            TClassEx_Binding.Register(app);
            UnityEngine_Matrix4x4_Binding.Register(app);
            System_Collections_Generic_List_1_Transform_Binding.Register(app);
            SpritePrefab_Binding.Register(app);
            System_Collections_Generic_List_1_Sprite_Binding.Register(app);
            System_Collections_Generic_List_1_Vector4_Binding.Register(app);
            UnityEngine_Vector4_Binding.Register(app);
            System_TimeSpan_Binding.Register(app);
            System_TimeZone_Binding.Register(app);
            System_IO_BinaryWriter_Binding.Register(app);
            UnityEngine_ImageConversion_Binding.Register(app);
            UnityEngine_RenderTexture_Binding.Register(app);
            System_Text_ASCIIEncoding_Binding.Register(app);
            // Match derives from Group, which derives from Capture, where Value is declared.
            // GroupCollection is what Match.Groups returns, so reading match.Groups[1].Value
            // touches all three of these lines.
            System_Text_RegularExpressions_Match_Binding.Register(app);
            System_Text_RegularExpressions_GroupCollection_Binding.Register(app);
            System_Text_RegularExpressions_Capture_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_AssetBundle_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_ILTypeInstance_AssetBundleRequest_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_ILTypeInstance_AssetBundleRequest_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_ILTypeInstance_AssetBundleRequest_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Dictionary_2_String_String_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_ILTypeInstance_Action_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Type_Dictionary_2_String_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_ILTypeInstance_Single_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_ILTypeInstance_Single_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_ILTypeInstance_Single_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_ILTypeInstance_Binding.Register(app);
            UnityEngine_AssetBundleRequest_Binding.Register(app);
            System_Collections_Generic_List_1_Action_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_List_1_Action_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            // The C# lock statement compiles to Monitor.Enter and Monitor.Exit around the
            // protected block. Script code that uses lock therefore calls into Monitor even though
            // it never names it.
            System_Threading_Monitor_Binding.Register(app);
            System_Threading_Thread_Binding.Register(app);
            // WebRequest.Create is a static member of the base class and returns a WebRequest.
            // Casting the result to HttpWebRequest and calling GetResponse then involves all of
            // these request, response and stream lines.
            System_Net_WebRequest_Binding.Register(app);
            System_Net_WebResponse_Binding.Register(app);
            System_IO_FileStream_Binding.Register(app);
            System_Net_HttpWebRequest_Binding.Register(app);
            System_Collections_Generic_List_1_CompareItem_Binding_Enumerator_Binding.Register(app);
            UnityEngine_AssetBundleManifest_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_AssetBundle_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_AssetBundle_Binding.Register(app);
            UnityEngine_EventSystems_EventSystem_Binding.Register(app);
            UnityEngine_Touch_Binding.Register(app);
            UnityEngine_EventSystems_PointerEventData_Binding.Register(app);
            System_Collections_Generic_List_1_RaycastResult_Binding.Register(app);
            UnityEngine_EventSystems_BaseRaycaster_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Dictionary_2_Int32_Action_1_Object_Binding.Register(app);
            System_Collections_Generic_List_1_Action_1_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Action_1_Object_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_Action_1_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Dictionary_2_Int32_Action_1_Object_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_Dictionary_2_Int32_Action_1_Object_Binding.Register(app);
            System_Collections_Generic_List_1_Boolean_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Byte_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Byte_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Byte_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_ILTypeInstance_List_1_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Byte_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Byte_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_List_1_Int32_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Array_Binding.Register(app);
            UnityEngine_EventSystems_EventTrigger_Binding.Register(app);
            System_Collections_Generic_List_1_UnityEngine_EventSystems_EventTrigger_Binding_Entry_Binding.Register(app);
            UnityEngine_EventSystems_EventTrigger_Binding_Entry_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_BaseEventData_Binding.Register(app);
            System_Collections_Generic_List_1_Tweener_Binding.Register(app);
            DG_Tweening_TweenExtensions_Binding.Register(app);
            DG_Tweening_DOTween_Binding.Register(app);
            System_Collections_Generic_List_1_MonoBehaviourAdapter_Binding_Adaptor_Binding.Register(app);
            // SpriteRenderer and MeshRenderer-style components inherit members such as material
            // and sortingOrder from Renderer. Those member accesses are resolved against the
            // Renderer line, not the derived component.
            UnityEngine_Renderer_Binding.Register(app);
            System_Collections_Generic_List_1_Texture2D_Binding.Register(app);
            BetterList_1_Vector2_Binding.Register(app);
            UnityEngine_MeshFilter_Binding.Register(app);
            UnityEngine_UI_RawImage_Binding.Register(app);
            System_Collections_Generic_List_1_SpritePrefab_Binding_SpriteData_Binding.Register(app);
            UnityEngine_SpriteRenderer_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_AdsPlarform_IAdsSDK_Binding.Register(app);
            AdsSdkOneWay_Binding.Register(app);
            IAdsSDK_Binding.Register(app);
            System_Action_2_AdsStatus_String_Binding.Register(app);
            Purchaser_Binding.Register(app);
            UnityEngine_Purchasing_PurchaseEventArgs_Binding.Register(app);
            UnityEngine_Purchasing_Product_Binding.Register(app);
            UnityEngine_Purchasing_ProductDefinition_Binding.Register(app);
            PurcharseReceipt_Binding.Register(app);
            UnityEngine_Purchasing_IStoreController_Binding.Register(app);
            UnityEngine_Purchasing_ProductCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Action_1_ILTypeInstance_Binding.Register(app);
            System_NotImplementedException_Binding.Register(app);
            UnityEngine_SystemInfo_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Object_Binding_KeyCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Object_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);
            System_EventArgs_Binding.Register(app);
            // MD5 derives from HashAlgorithm, and ComputeHash is declared on HashAlgorithm. A
            // typical MD5.Create().ComputeHash(bytes) call therefore uses the MD5 line for Create
            // and the HashAlgorithm line for the hash.
            System_Security_Cryptography_MD5_Binding.Register(app);
            System_Security_Cryptography_HashAlgorithm_Binding.Register(app);
            WindowView_Binding.Register(app);
            UnityEngine_LayerMask_Binding.Register(app);
            System_Collections_Generic_List_1_UIAnimationBaseCtrl_Binding.Register(app);
            System_Collections_Generic_List_1_UIAnimationBaseCtrl_Binding_Enumerator_Binding.Register(app);
            UIAnimationBaseCtrl_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Action_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Action_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_Action_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Object_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_Object_Binding.Register(app);
            System_Net_WebClient_Binding.Register(app);
            System_Text_UTF8Encoding_Binding.Register(app);
            System_Collections_DictionaryEntry_Binding.Register(app);
            System_Int16_Binding.Register(app);
            // LINQ methods such as Where and Select are static extension methods on Enumerable.
            // Query syntax and method chains both compile to calls on this class. When the source
            // holds script objects, the results are enumerated through the IEnumerable and
            // IEnumerator lines that follow.
            System_Linq_Enumerable_Binding.Register(app);
            System_Collections_Generic_IEnumerable_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_IEnumerator_1_ILTypeInstance_Binding.Register(app);
            System_Func_1_Boolean_Binding.Register(app);
            System_Net_Sockets_Socket_Binding.Register(app);
            System_Net_EndPoint_Binding.Register(app);
            // ManualResetEvent inherits WaitOne from WaitHandle. A thread waiting on the event, or
            // on an IAsyncResult's AsyncWaitHandle from a socket call, is resolved against the
            // WaitHandle line.
            System_IAsyncResult_Binding.Register(app);
            System_Threading_WaitHandle_Binding.Register(app);
            System_Threading_ManualResetEvent_Binding.Register(app);
            ClassBaseUtils_Binding.Register(app);
            NumScrollTool_Binding.Register(app);
            // Button derives from Selectable, which declares interactable. Toggling a button's
            // interactable flag from script code goes through this line rather than the Button
            // one.
            UnityEngine_UI_Selectable_Binding.Register(app);
            System_Collections_Generic_List_1_GameObject_Binding.Register(app);
            TextScroller_Binding.Register(app);
            ValueViewBase_Binding.Register(app);
            UnityEngine_UI_InputField_Binding.Register(app);
            UnityEngine_UI_Button_Binding.Register(app);
            // Button.onClick is a ButtonClickedEvent, which derives from UnityEvent, where
            // AddListener and RemoveListener are declared. Wiring a click handler therefore
            // touches the nested event line, the UnityEvent line and the UnityAction line at the
            // end.
            UnityEngine_UI_Button_Binding_ButtonClickedEvent_Binding.Register(app);
            UnityEngine_UI_CanvasScaler_Binding.Register(app);
            UnityEngine_Canvas_Binding.Register(app);
            UnityEngine_Events_UnityEvent_Binding.Register(app);
            UnityEngine_UI_Scrollbar_Binding.Register(app);
            Part_UpTips_Binding.Register(app);
            Part_DropTips_Binding.Register(app);
            Part_AchieveTips_Binding.Register(app);
            UnityEngine_UI_ScrollRect_Binding.Register(app);
            System_Action_2_Int32_Int32_Binding.Register(app);
            TriggerButton_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_ILTypeInstance_Int32_Binding.Register(app);
            LobbyScrollView_Binding.Register(app);
            // An async void method compiles into a state machine driven by AsyncVoidMethodBuilder:
            // Create, Start, AwaitUnsafeOnCompleted and SetResult or SetException. Awaiting a Task
            // goes through GetAwaiter and the TaskAwaiter members IsCompleted and GetResult. So
            // script code using async and await calls these types without naming them.
            System_Runtime_CompilerServices_AsyncVoidMethodBuilder_Binding.Register(app);
            DOTweenAniGroup_Binding.Register(app);
            System_Threading_Tasks_Task_Binding.Register(app);
            System_Runtime_CompilerServices_TaskAwaiter_Binding.Register(app);
            LitJson_JsonData_Binding.Register(app);
            NumProgressBar_Binding.Register(app);
            ContentParentSizeFit_Binding.Register(app);
            DG_Tweening_Core_ABSAnimationComponent_Binding.Register(app);
            System_Collections_Generic_HashSet_1_Int32_Binding.Register(app);
            UIScrollerLine_Binding.Register(app);
            System_Collections_Generic_Queue_1_ItemIndexLine_Binding.Register(app);
            ItemIndexLine_Binding.Register(app);
            System_Collections_Generic_List_1_ItemIndexLine_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ItemIndexLineAdapter_Binding_Adaptor_Binding.Register(app);
            System_Collections_Generic_List_1_ItemIndexLineAdapter_Binding_Adaptor_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_TBigInteger_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_TBigInteger_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            EnhanceScrollView_Binding.Register(app);
            System_Collections_Generic_List_1_UIViewBase_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Texture_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Text_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Byte_Text_Binding.Register(app);
            UIScroller_Binding.Register(app);
            System_Collections_Generic_Queue_1_ItemIndex_Binding.Register(app);
            ItemIndex_Binding.Register(app);
            System_Collections_Generic_List_1_ItemIndex_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ItemIndexAdapter_Binding_Adaptor_Binding.Register(app);
            DOTweenAnimationGroup_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding_Enumerator_Binding.Register(app);
            NumPointProgress_Binding.Register(app);
            System_Collections_Generic_List_1_ProgressScrollFilled_Binding.Register(app);
            ProgressScrollFilled_Binding.Register(app);
            CustomGridLayout_Binding.Register(app);
            UnityEngine_UI_SpriteState_Binding.Register(app);
            UnityEngine_Sprite_Binding.Register(app);
            BaseImage_Binding.Register(app);
            ContentImmediate_Binding.Register(app);
            // Slider.onValueChanged is a SliderEvent, which derives from UnityEvent<float>, and
            // RemoveAllListeners is declared on UnityEventBase. Clearing and then re-adding a
            // slider listener uses all four of these lines.
            UnityEngine_UI_Slider_Binding_SliderEvent_Binding.Register(app);
            UnityEngine_UI_Slider_Binding.Register(app);
            UnityEngine_Events_UnityEventBase_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_Single_Binding.Register(app);
            WindowAdaptMobileKeyBoard_Binding.Register(app);
            // Toggle.onValueChanged is an event with a bool argument, so its AddListener is
            // resolved against the UnityEvent<bool> line. The handler it takes is a closed
            // Action-like delegate over bool.
            UnityEngine_UI_Toggle_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_Boolean_Binding.Register(app);
            DG_Tweening_DOTweenModuleUI_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Boolean_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Object_Binding_t.Register(app);
            System_Collections_Generic_List_1_MonoBehaviourAdapter_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);
            System_Action_1_Boolean_Binding.Register(app);
            // This is the last registration, and Initialize returns right after it. UnityAction is
            // the parameterless delegate type taken by UnityEvent.AddListener, as used by the
            // button wiring above.
            UnityEngine_Events_UnityAction_Binding.Register(app);
        }

        public static void Shutdown(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
        }
    }
}
