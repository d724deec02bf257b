namespace AlneNex.RateThings {
    /// <summary>
    ///   Общ клас за индексиране на ресурс от тип string.
    /// </summary>
    // Класът е създаден автоматично от StronglyTypedResourceBuilder
    // -Class е създаден с инструмент, например ResGen или Visual Studio.
    // За да добавите или премахнете член, редактирайте вашия файл .ResX, след което стартирайте отново ResGen
    // с опцията /str или пренастройте проекта си в Visual Studio.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        

        internal Resources() {
        }
        
        /// <summary>
        ///   Възвръща кеширания екземпляр ResourceManager, използван от този клас.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlneNex.RateThings.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Презаписва текущия потребителски CurrentUICulture за всички извиквания за търсене на ресурси
        ///   чрез използването на този клас за търсене на ресурс от типа string.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Bubble {
            get {
                object obj = ResourceManager.GetObject("Bubble", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BubbleDark {
            get {
                object obj = ResourceManager.GetObject("BubbleDark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BubbleGlass {
            get {
                object obj = ResourceManager.GetObject("BubbleGlass", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Button {
            get {
                object obj = ResourceManager.GetObject("Button", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ButtonDark {
            get {
                object obj = ResourceManager.GetObject("ButtonDark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ButtonFocused {
            get {
                object obj = ResourceManager.GetObject("ButtonFocused", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ButtonPressed {
            get {
                object obj = ResourceManager.GetObject("ButtonPressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Checked20 {
            get {
                object obj = ResourceManager.GetObject("Checked20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Checked40 {
            get {
                object obj = ResourceManager.GetObject("Checked40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Dislikes16 {
            get {
                object obj = ResourceManager.GetObject("Dislikes16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Dislikes24 {
            get {
                object obj = ResourceManager.GetObject("Dislikes24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Dislikes32 {
            get {
                object obj = ResourceManager.GetObject("Dislikes32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Lemon16 {
            get {
                object obj = ResourceManager.GetObject("Lemon16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Lemon24 {
            get {
                object obj = ResourceManager.GetObject("Lemon24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Lemon32 {
            get {
                object obj = ResourceManager.GetObject("Lemon32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Likes16 {
            get {
                object obj = ResourceManager.GetObject("Likes16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Likes24 {
            get {
                object obj = ResourceManager.GetObject("Likes24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Likes32 {
            get {
                object obj = ResourceManager.GetObject("Likes32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Minus20 {
            get {
                object obj = ResourceManager.GetObject("Minus20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Minus30 {
            get {
                object obj = ResourceManager.GetObject("Minus30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NoImage24 {
            get {
                object obj = ResourceManager.GetObject("NoImage24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NoImage48 {
            get {
                object obj = ResourceManager.GetObject("NoImage48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NoImage96 {
            get {
                object obj = ResourceManager.GetObject("NoImage96", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NoVerdict16 {
            get {
                object obj = ResourceManager.GetObject("NoVerdict16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NoVerdict24 {
            get {
                object obj = ResourceManager.GetObject("NoVerdict24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap NoVerdict32 {
            get {
                object obj = ResourceManager.GetObject("NoVerdict32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Plus20 {
            get {
                object obj = ResourceManager.GetObject("Plus20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Plus30 {
            get {
                object obj = ResourceManager.GetObject("Plus30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon RateThingsIcon {
            get {
                object obj = ResourceManager.GetObject("RateThingsIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap RateThingsOpaque {
            get {
                object obj = ResourceManager.GetObject("RateThingsOpaque", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ScrollThumb {
            get {
                object obj = ResourceManager.GetObject("ScrollThumb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Star16 {
            get {
                object obj = ResourceManager.GetObject("Star16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Star24 {
            get {
                object obj = ResourceManager.GetObject("Star24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Star32 {
            get {
                object obj = ResourceManager.GetObject("Star32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Unchecked20 {
            get {
                object obj = ResourceManager.GetObject("Unchecked20", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Unchecked40 {
            get {
                object obj = ResourceManager.GetObject("Unchecked40", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
