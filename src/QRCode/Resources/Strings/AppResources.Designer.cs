namespace QRCode.Resources.Strings {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QRCode.Resources.Strings.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string WP_ACCESS_NORMAL {
            get {
                return ResourceManager.GetString("WP_ACCESS_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_ADD_NOTE {
            get {
                return ResourceManager.GetString("WP_ADD_NOTE", resourceCulture);
            }
        }
        
        public static string WP_ADDRESS_NORMAL {
            get {
                return ResourceManager.GetString("WP_ADDRESS_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_APPLICATION_NORMAL {
            get {
                return ResourceManager.GetString("WP_APPLICATION_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_AUTHENTICATION_TYPE_NORMAL {
            get {
                return ResourceManager.GetString("WP_AUTHENTICATION_TYPE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_BEGIN_NORMAL {
            get {
                return ResourceManager.GetString("WP_BEGIN_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_CALENDAR_EVENT_NORMAL {
            get {
                return ResourceManager.GetString("WP_CALENDAR_EVENT_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_CALL_MOBILE_NORMAL {
            get {
                return ResourceManager.GetString("WP_CALL_MOBILE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_CANCEL_NORMAL {
            get {
                return ResourceManager.GetString("WP_CANCEL_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_CONTACT_NORMAL {
            get {
                return ResourceManager.GetString("WP_CONTACT_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_DELETE_NORMAL {
            get {
                return ResourceManager.GetString("WP_DELETE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_DELETED_NORMAL {
            get {
                return ResourceManager.GetString("WP_DELETED_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_DONE_NORMAL {
            get {
                return ResourceManager.GetString("WP_DONE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_E_MAIL_NORMAL {
            get {
                return ResourceManager.GetString("WP_E_MAIL_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_EDIT_NOTE {
            get {
                return ResourceManager.GetString("WP_EDIT_NOTE", resourceCulture);
            }
        }
        
        public static string WP_END_NORMAL {
            get {
                return ResourceManager.GetString("WP_END_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_HISTORY_NORMAL {
            get {
                return ResourceManager.GetString("WP_HISTORY_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_IMAGE_SAVE_FAILED_NORMAL {
            get {
                return ResourceManager.GetString("WP_IMAGE_SAVE_FAILED_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_IMAGE_SAVED_NORMAL {
            get {
                return ResourceManager.GetString("WP_IMAGE_SAVED_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_INVALID_IMAGE_SOURCE_NORMAL {
            get {
                return ResourceManager.GetString("WP_INVALID_IMAGE_SOURCE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_LOCATION_NORMAL {
            get {
                return ResourceManager.GetString("WP_LOCATION_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_MARKETPLACE_NORMAL {
            get {
                return ResourceManager.GetString("WP_MARKETPLACE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_MESSAGE_NORMAL {
            get {
                return ResourceManager.GetString("WP_MESSAGE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_MUSIC_NORMAL {
            get {
                return ResourceManager.GetString("WP_MUSIC_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_NAME_NORMAL {
            get {
                return ResourceManager.GetString("WP_NAME_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_NOTE_NORMAL {
            get {
                return ResourceManager.GetString("WP_NOTE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_NOW_SCANNING_NORMAL {
            get {
                return ResourceManager.GetString("WP_NOW_SCANNING_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_OPEN_NORMAL {
            get {
                return ResourceManager.GetString("WP_OPEN_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_ORGANIZATION_NORMAL {
            get {
                return ResourceManager.GetString("WP_ORGANIZATION_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_PASSWORD_NORMAL {
            get {
                return ResourceManager.GetString("WP_PASSWORD_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_PHONE_NORMAL {
            get {
                return ResourceManager.GetString("WP_PHONE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_PHONE_NUMBER_NORMAL {
            get {
                return ResourceManager.GetString("WP_PHONE_NUMBER_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_QR_INSTRUCTION_GUIDE_NORMAL {
            get {
                return ResourceManager.GetString("WP_QR_INSTRUCTION_GUIDE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_QR_READER_NORMAL {
            get {
                return ResourceManager.GetString("WP_QR_READER_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_SAVE_NORMAL {
            get {
                return ResourceManager.GetString("WP_SAVE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_SAVE_PICTURE_NORMAL {
            get {
                return ResourceManager.GetString("WP_SAVE_PICTURE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_SEND_EMAIL_NORMAL {
            get {
                return ResourceManager.GetString("WP_SEND_EMAIL_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_SEND_MESSAGE_NORMAL {
            get {
                return ResourceManager.GetString("WP_SEND_MESSAGE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_SEND_NORMAL {
            get {
                return ResourceManager.GetString("WP_SEND_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_SHARE_NORMAL {
            get {
                return ResourceManager.GetString("WP_SHARE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_SSID_NORMAL {
            get {
                return ResourceManager.GetString("WP_SSID_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_SUMMARY_NORMAL {
            get {
                return ResourceManager.GetString("WP_SUMMARY_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_TEXT_CONTENT_NORMAL {
            get {
                return ResourceManager.GetString("WP_TEXT_CONTENT_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_TEXT_MOBILE_NORMAL {
            get {
                return ResourceManager.GetString("WP_TEXT_MOBILE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_TEXT_NORMAL {
            get {
                return ResourceManager.GetString("WP_TEXT_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_VIEW_LOCATION_NORMAL {
            get {
                return ResourceManager.GetString("WP_VIEW_LOCATION_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_VIEW_VIDEO_NORMAL {
            get {
                return ResourceManager.GetString("WP_VIEW_VIDEO_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_VIEW_WEBSITE_NORMAL {
            get {
                return ResourceManager.GetString("WP_VIEW_WEBSITE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_WEB_NORMAL {
            get {
                return ResourceManager.GetString("WP_WEB_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_WIFI_INFO_NORMAL {
            get {
                return ResourceManager.GetString("WP_WIFI_INFO_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_YOUTUBE_NORMAL {
            get {
                return ResourceManager.GetString("WP_YOUTUBE_NORMAL", resourceCulture);
            }
        }
        
        public static string WP_ZUNE_NORMAL {
            get {
                return ResourceManager.GetString("WP_ZUNE_NORMAL", resourceCulture);
            }
        }
    }
}
