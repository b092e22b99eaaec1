namespace PellaRa.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PellaRa.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap anzahl_datensaetze16
        {
            get
            {
                object obj = ResourceManager.GetObject("anzahl_datensaetze16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap auswahl_datenfelder16
        {
            get
            {
                object obj = ResourceManager.GetObject("auswahl_datenfelder16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap bmp00004
        {
            get
            {
                object obj = ResourceManager.GetObject("bmp00004", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BtnCatalog
        {
            get
            {
                object obj = ResourceManager.GetObject("BtnCatalog", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BtnMoveDown
        {
            get
            {
                object obj = ResourceManager.GetObject("BtnMoveDown", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BtnMoveEnd
        {
            get
            {
                object obj = ResourceManager.GetObject("BtnMoveEnd", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BtnMoveHome
        {
            get
            {
                object obj = ResourceManager.GetObject("BtnMoveHome", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap BtnMoveUp
        {
            get
            {
                object obj = ResourceManager.GetObject("BtnMoveUp", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap clear
        {
            get
            {
                object obj = ResourceManager.GetObject("clear", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap datenquelle_aendern16
        {
            get
            {
                object obj = ResourceManager.GetObject("datenquelle_aendern16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap datenquelle_aktualisieren16
        {
            get
            {
                object obj = ResourceManager.GetObject("datenquelle_aktualisieren16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap eigenschaften_csv16
        {
            get
            {
                object obj = ResourceManager.GetObject("eigenschaften_csv16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap eigenschaften_sql16
        {
            get
            {
                object obj = ResourceManager.GetObject("eigenschaften_sql16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Filter
        {
            get
            {
                object obj = ResourceManager.GetObject("Filter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ico00011
        {
            get
            {
                object obj = ResourceManager.GetObject("ico00011", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Information
        {
            get
            {
                object obj = ResourceManager.GetObject("Information", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap JalvoNix_Logo_2011_150px
        {
            get
            {
                object obj = ResourceManager.GetObject("JalvoNix Logo 2011 150px", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap NewDBJoin
        {
            get
            {
                object obj = ResourceManager.GetObject("NewDBJoin", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap NewDBQuery
        {
            get
            {
                object obj = ResourceManager.GetObject("NewDBQuery", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap schema_aktualisieren16
        {
            get
            {
                object obj = ResourceManager.GetObject("schema_aktualisieren16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap search
        {
            get
            {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SelectCount
        {
            get
            {
                object obj = ResourceManager.GetObject("SelectCount", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap sort_down
        {
            get
            {
                object obj = ResourceManager.GetObject("sort_down", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SorterDot
        {
            get
            {
                object obj = ResourceManager.GetObject("SorterDot", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SorterDotReverse
        {
            get
            {
                object obj = ResourceManager.GetObject("SorterDotReverse", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap SorterDotWhite
        {
            get
            {
                object obj = ResourceManager.GetObject("SorterDotWhite", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap tabelle_wechseln
        {
            get
            {
                object obj = ResourceManager.GetObject("tabelle_wechseln", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
