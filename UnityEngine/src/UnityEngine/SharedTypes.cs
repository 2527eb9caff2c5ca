/*
 * Declares enums, delegates, interfaces and constants shared across several namespaces: UI
 * navigation, layout, text and button style options, Lua interop callback signatures, template
 * token kinds, and panel settings for a UI layer. It holds no logic. The interfaces are contracts
 * that other code implements and calls, and the enums' explicit numbers are their only fixed
 * behaviour.
 */
using System;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The four directions take 0 to 3, and None follows them at 4.
    /// </summary>
    public enum MoveDirection
    {
        Left = 0,
        Up = 1,
        Right = 2,
        Down = 3,
        None = 4,
    }

    /// <summary>
    /// The values follow a bit pattern: Both (3) is Width (1) combined with Height (2), and each
    /// Parent member is its plain counterpart plus 4, as in ParentBoth = 7 = 4 + 3. No member has
    /// the value 4 itself, and the enum is not marked Flags.
    /// </summary>
    public enum UseContentSize
    {
        None = 0,
        Width = 1,
        Height = 2,
        Both = 3,
        ParentWidth = 5,
        ParentHeight = 6,
        ParentBoth = 7,
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// The numbers are explicit and not consecutive, so casting an int to this type gives a named
    /// member only for 100, 102, 300 or 301.
    /// </summary>
    public enum ButtonScaleStyle
    {
        small1 = 100,
        small2 = 102,
        bigger1 = 300,
        bigger2 = 301,
    }

    /// <summary>
    /// MaxUpdateValue is 5, which equals the number of stages declared before it, so it can bound a
    /// loop or size an array indexed by these stages.
    /// </summary>
    public enum CanvasUpdate
    {
        Prelayout = 0,
        Layout = 1,
        PostLayout = 2,
        PreRender = 3,
        LatePreRender = 4,
        MaxUpdateValue = 5,
    }

    public enum ChildExpandMode
    {
        None = 0,
        Native = 1,
        AvgSpace = 2,
        AvgSpaceEdge = 3,
        AvgCenter = 4,
        AvgCenterEdge = 5,
    }

    public delegate int GetFaceSizeHandler(int face_id);

    public interface IArtTextManager
    {
        System.Collections.Generic.List<Sprite> GetSpriteList(string fmt, string text);
    }

    interface IGraphicEnabledDisabled
    {
        // Called when a sibling graphic is enabled or disabled.
        void OnSiblingGraphicEnabledDisabled();
    }

    public interface ILayoutModifier
    {
        // Called to allow a component to modify a list of rect positions so that it can adjust the layout.
        void ModifyLayout(System.Collections.Generic.List<LayoutItemData> list);
    }

    public interface IMask
    {
        bool MaskEnabled();
    }

    public interface IMaskable
    {
        // Notify the maskable object of the maskings state of its parent.
        void ParentMaskStateChanged();
    }

    // Interface to allow the modification of a material on a Graphic.
    public interface IMaterialModifier
    {
        Material GetModifiedMaterial(Material baseMaterial);
    }

    public interface IRichTextManager
    {
        Sprite GetSprite(int face_id, float time_start);
        Sprite GetUnderLineSprite(bool has_anim);
        bool HasAnim(int face_id);
        int GetCharNum(int face_id);
    }

    public interface IVertexModifier
    {
        /// <summary>
        /// Only a getter is required, so implementers decide how the value is produced.
        /// </summary>
        int order { get; }

        // Called to allow a component to modify verts.
        void ModifyVertices(VertexBuff verts);
    }

    public enum KeepSide
    {
        None = 0,
        LeftOrTop = 1,
        Center = 2,
        RightOrBottom = 3,
        FullSize = 4,
        FreePos = 5,
    }

    public delegate void LoadByRenderHandler(RawImage img, string tex_id);

    enum PetCardType
    {
        Type1 = 1,
        Type2 = 2,
        Type3 = 3,
        Type4 = 4,
        Type5 = 5
    }

    public enum RT_TagType
    {
        Text = 0,
        Face = 1,
        Link = 2,
    }

    public enum RaycastType
    {
        Default = 0,
        Always = 1,
        Never = 2,
    }

    public enum SelectionSaveMode
    {
        None = 0,
        ByName = 1,
        ByIndex = 2,
    }

    public enum TextExpandMode
    {
        None = 0,
        AvgSpace = 1,
        AvgSpaceEdge = 2,
        SameTabSize = 3,
    }

    /// <summary>
    /// Every member except Custom has a value equal to the size in its name, so casting to int
    /// gives 18 through 32 directly. Custom is 0.
    /// </summary>
    public enum TextSizeId
    {
        Custom = 0,
        Size18 = 18,
        Size20 = 20,
        Size22 = 22,
        Size24 = 24,
        Size26 = 26,
        Size28 = 28,
        Size32 = 32,
    }

    /// <summary>
    /// Most values group colours by their hundreds digit and number variants with the last digits,
    /// as in gold1 = 701, gold2 = 702 and gold8 = 708. Custom is 0.
    /// </summary>
    public enum TextStyleId
    {
        custom = 0,
        purple1 = 101,
        red1 = 201,
        white1 = 301,
        blue1 = 401,
        green1 = 501,
        gray1 = 601,
        gold1 = 701,
        gold2 = 702,
        gold8 = 708,
        brown = 801,
        gray2 = 802,
    }

    namespace CoroutineTween
    {
        interface ITweenValue
        {
            void TweenValue(float floatPercentage);
            bool ignoreTimeScale { get; }
            float duration { get; }
            bool ValidTarget();
        }
    }
}

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
        /// <summary>
        /// Because the member carries ObsoleteAttribute, code that references it gets a compiler
        /// warning.
        /// </summary>
        [System.ObsoleteAttribute("use GCOptimizeAttribute instead")]
        GCOptimize = 1,
    }

    public enum LazyMemberTypes
    {
        Method = 0,
        FieldGet = 1,
        FieldSet = 2,
        PropertyGet = 3,
        PropertySet = 4,
        Event = 5,
    }

    /// <summary>
    /// The delegate receives a pointer and a stack index together with an existing target object,
    /// and returns an object.
    /// </summary>
    public delegate object ObjectCast(System.IntPtr L, int idx, object target);

    public delegate bool ObjectCheck(System.IntPtr L, int idx);

    /// <summary>
    /// Because the enum is marked Flags, values can be combined with the bitwise OR operator.
    /// Default is 0 and means that no flag is set.
    /// </summary>
    [Flags]
    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = 1,
    }

    public interface RawObject
    {
        object Target { get; }
    }
}

namespace XLua.LuaDLL
{
    /// <summary>
    /// By the Lua C function convention, the returned int is the number of results pushed onto the
    /// Lua stack.
    /// </summary>
    public delegate int lua_CSFunction(IntPtr L);
}

namespace XLua.TemplateEngine
{
    public enum TokenType
    {
        Code = 0,
        Eval = 1,
        Text = 2,
    }
}

namespace mygui2
{
    /// <summary>
    /// HideAll (3) equals HideUI (1) combined with HideScene (2). HideScene_IgnoreUpPanels takes
    /// the next bit, 4.
    /// </summary>
    public enum HideFlag
    {
        None = 0,
        HideUI = 1,
        HideScene = 2,
        HideAll = 3,
        HideScene_IgnoreUpPanels = 4,
    }

    public interface IPanel
    {
        /// <summary>
        /// IPanel exposes only getters plus two callbacks. OnPressBack returns a bool that the
        /// caller receives.
        /// </summary>
        PanelInfo info { get; }
        int depth { get; }
        int thickness { get; }
        bool ignore_hide_ui { get; }
        bool mouseEnabled { get; }
        ShowMode showMode { get; }
        HideFlag hideFlag { get; }
        float hideAlpha { get; }
        float selfAlpha { get; }
        void OnClickBelow(string btn_id);
        bool OnPressBack();
    }

    public enum ShowMode
    {
        Normal = 0,
        Modal = 1,
        ModalEffect = 2,
        Effect = 3,
    }

    /// <summary>
    /// The PD_ depth constants rise from 0 to 8000 in steps of 3000, 2000 or 1000, and each name
    /// ends with its own value.
    /// </summary>
    public static class UIDefs
    {
        public const int CAMERA_DEPTH_90 = 90;
        public const int CAMERA_DEPTH_100 = 100;

        public const float CAMERA_NEAR = 10f;
        public const float CAMERA_FAR = 3000f;
        public const float CAMERA_SIZE = 1f;

        public const float PANEL_DISTANCE = 100;

        public const int PD_BACKGROUND_0 = 0;
        public const int PD_NORMAL_3000 = 3000;
        public const int PD_ALERT_5000 = 5000;
        public const int PD_BIGLOADING_7000 = 7000;
        public const int PD_SYS_ALERT_8000 = 8000;
    }
}
