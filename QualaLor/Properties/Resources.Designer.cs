namespace QualaLor.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QualaLor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AtomicMass {
            get {
                return ResourceManager.GetString("AtomicMass", resourceCulture);
            }
        }

        internal static string CoefAtenuacaoMassaEnergia {
            get {
                return ResourceManager.GetString("CoefAtenuacaoMassaEnergia", resourceCulture);
            }
        }

        internal static string DadosAmbientais {
            get {
                return ResourceManager.GetString("DadosAmbientais", resourceCulture);
            }
        }

        internal static string SR78_IPEM {
            get {
                return ResourceManager.GetString("SR78_IPEM", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap TexturaAco_Fonte {
            get {
                object obj = ResourceManager.GetObject("TexturaAco_Fonte", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TexturaBarita_Material {
            get {
                object obj = ResourceManager.GetObject("TexturaBarita_Material", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TexturaCimento_Material {
            get {
                object obj = ResourceManager.GetObject("TexturaCimento_Material", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TexturaCimento_MaterialAdiconal {
            get {
                object obj = ResourceManager.GetObject("TexturaCimento_MaterialAdiconal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TexturaFumaca {
            get {
                object obj = ResourceManager.GetObject("TexturaFumaca", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TexturaPeleHumana {
            get {
                object obj = ResourceManager.GetObject("TexturaPeleHumana", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TexturaPiso {
            get {
                object obj = ResourceManager.GetObject("TexturaPiso", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TexturaRadiacao {
            get {
                object obj = ResourceManager.GetObject("TexturaRadiacao", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap TexturaRecipiente {
            get {
                object obj = ResourceManager.GetObject("TexturaRecipiente", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
