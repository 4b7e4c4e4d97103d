namespace QuasaNex.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuasaNex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static System.Drawing.Bitmap _1_Гифка_до {
            get {
                object obj = ResourceManager.GetObject("_1_Гифка_до", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap _1_кадр {
            get {
                object obj = ResourceManager.GetObject("_1_кадр", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap _2_Гифка_анимиованная {
            get {
                object obj = ResourceManager.GetObject("_2_Гифка_анимиованная", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap _3_Гифка_после {
            get {
                object obj = ResourceManager.GetObject("_3_Гифка_после", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _3D_mail_envelope16x16 {
            get {
                object obj = ResourceManager.GetObject("3D_mail_envelope16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _3D_mail_envelope32x32 {
            get {
                object obj = ResourceManager.GetObject("3D_mail_envelope32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _3D_mail_envelope64x64 {
            get {
                object obj = ResourceManager.GetObject("3D_mail_envelope64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _4394704_drink_glass_milky_refreshment_smoothie_icon__1_ {
            get {
                object obj = ResourceManager.GetObject("4394704_drink_glass_milky_refreshment_smoothie_icon (1)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _6067606_face_group_masked_people_icon {
            get {
                object obj = ResourceManager.GetObject("_6067606_face_group_masked_people_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _6067606_face_group_masked_people_icon__1_ {
            get {
                object obj = ResourceManager.GetObject("_6067606_face_group_masked_people_icon__1_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _6067606_face_group_masked_people_icon__2_ {
            get {
                object obj = ResourceManager.GetObject("_6067606_face_group_masked_people_icon__2_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap _63741_alternate_sites_icon__1_ {
            get {
                object obj = ResourceManager.GetObject("63741_alternate_sites_icon (1)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Abiword_document_text_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Abiword_document_text_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap About {
            get {
                object obj = ResourceManager.GetObject("About", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap About_64 {
            get {
                object obj = ResourceManager.GetObject("About_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Add_16x16 {
            get {
                object obj = ResourceManager.GetObject("Add_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Add_32x32 {
            get {
                object obj = ResourceManager.GetObject("Add_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Added_circle_blue32x32 {
            get {
                object obj = ResourceManager.GetObject("Added_circle_blue32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Added_done32x32 {
            get {
                object obj = ResourceManager.GetObject("Added_done32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddNewDataSource_16x16 {
            get {
                object obj = ResourceManager.GetObject("AddNewDataSource_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AddProject_32x32 {
            get {
                object obj = ResourceManager.GetObject("AddProject_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AlignHorizontalBottom_16x16 {
            get {
                object obj = ResourceManager.GetObject("AlignHorizontalBottom_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Application_document16x16 {
            get {
                object obj = ResourceManager.GetObject("Application_document16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Application_document32x32 {
            get {
                object obj = ResourceManager.GetObject("Application_document32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Application_document64x64 {
            get {
                object obj = ResourceManager.GetObject("Application_document64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Apply_16x16 {
            get {
                object obj = ResourceManager.GetObject("Apply_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Article_16x16 {
            get {
                object obj = ResourceManager.GetObject("Article_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Background_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Background_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BackgroundSky {
            get {
                object obj = ResourceManager.GetObject("BackgroundSky", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BackgroundSky1 {
            get {
                object obj = ResourceManager.GetObject("BackgroundSky1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Bag_paper_portofolio_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Bag_paper_portofolio_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Bag16x16 {
            get {
                object obj = ResourceManager.GetObject("Bag16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Balance_compare16x16 {
            get {
                object obj = ResourceManager.GetObject("Balance_compare16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Bathing_clean_cleansing_hygiene_sponge_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Bathing_clean_cleansing_hygiene_sponge_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Binoculars_find_search32x32 {
            get {
                object obj = ResourceManager.GetObject("Binoculars_find_search32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Blocked_stop16x16 {
            get {
                object obj = ResourceManager.GetObject("Blocked_stop16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Blocked_stop32x32 {
            get {
                object obj = ResourceManager.GetObject("Blocked_stop32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Blocked_stop64x64 {
            get {
                object obj = ResourceManager.GetObject("Blocked_stop64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BO_Folder {
            get {
                object obj = ResourceManager.GetObject("BO_Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BOContact2_16x16 {
            get {
                object obj = ResourceManager.GetObject("BOContact2_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Bookmark_16x16 {
            get {
                object obj = ResourceManager.GetObject("Bookmark_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BOPermission_16x16 {
            get {
                object obj = ResourceManager.GetObject("BOPermission_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BOReport_16x16 {
            get {
                object obj = ResourceManager.GetObject("BOReport_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Bottle_box_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Bottle_box_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Bottle_cleaner_labor_service_spray_icon_16x16 {
            get {
                object obj = ResourceManager.GetObject("Bottle_cleaner_labor_service_spray_icon_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Bottle_cleaner_labor_service_spray_icon_32x32 {
            get {
                object obj = ResourceManager.GetObject("Bottle_cleaner_labor_service_spray_icon_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BOUser_16x16 {
            get {
                object obj = ResourceManager.GetObject("BOUser_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Branch16x16 {
            get {
                object obj = ResourceManager.GetObject("Branch16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Branch32x32 {
            get {
                object obj = ResourceManager.GetObject("Branch32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Branch64x64 {
            get {
                object obj = ResourceManager.GetObject("Branch64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Briefcase_16x16 {
            get {
                object obj = ResourceManager.GetObject("Briefcase_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Briefcase_32x32 {
            get {
                object obj = ResourceManager.GetObject("Briefcase_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap builder_hard_hat_layer_photo_icon_32x32 {
            get {
                object obj = ResourceManager.GetObject("builder_hard_hat_layer_photo_icon_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BW_mail_envelope16x16 {
            get {
                object obj = ResourceManager.GetObject("BW_mail_envelope16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BW_mail_envelope32x32 {
            get {
                object obj = ResourceManager.GetObject("BW_mail_envelope32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap BW_mail_envelope64x64 {
            get {
                object obj = ResourceManager.GetObject("BW_mail_envelope64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Cancel_16x16 {
            get {
                object obj = ResourceManager.GetObject("Cancel_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Cancel_32x32 {
            get {
                object obj = ResourceManager.GetObject("Cancel_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap cancel_64 {
            get {
                object obj = ResourceManager.GetObject("cancel_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Cancel_close32x32 {
            get {
                object obj = ResourceManager.GetObject("Cancel_close32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap cap_male_man_man_with_cap_provider_icon_32x32 {
            get {
                object obj = ResourceManager.GetObject("cap_male_man_man_with_cap_provider_icon_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap certificate_32 {
            get {
                object obj = ResourceManager.GetObject("certificate_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Chain_linked16x16 {
            get {
                object obj = ResourceManager.GetObject("Chain_linked16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Chain_linked24x24 {
            get {
                object obj = ResourceManager.GetObject("Chain_linked24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Chain_linked32x32 {
            get {
                object obj = ResourceManager.GetObject("Chain_linked32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Chain_linked64x64 {
            get {
                object obj = ResourceManager.GetObject("Chain_linked64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Chart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Chart_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap check_64 {
            get {
                object obj = ResourceManager.GetObject("check_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Check_money_order_payment_sign_icon_32x32 {
            get {
                object obj = ResourceManager.GetObject("Check_money_order_payment_sign_icon_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Check_money_order_payment_sign_icon_64x64 {
            get {
                object obj = ResourceManager.GetObject("Check_money_order_payment_sign_icon_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CheckBox2_16x16 {
            get {
                object obj = ResourceManager.GetObject("CheckBox2_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CheckBox2_16x161 {
            get {
                object obj = ResourceManager.GetObject("CheckBox2_16x161", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CheckBox2_32x32 {
            get {
                object obj = ResourceManager.GetObject("CheckBox2_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Checklist_file_history_list_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Checklist_file_history_list_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Checklist_file_history_list_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Checklist_file_history_list_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Checklist_file_history_list_icon64x64 {
            get {
                object obj = ResourceManager.GetObject("Checklist_file_history_list_icon64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Circle_cross_blue32x32 {
            get {
                object obj = ResourceManager.GetObject("Circle_cross_blue32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Circle_help16x16 {
            get {
                object obj = ResourceManager.GetObject("Circle_help16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Circle_help24x24 {
            get {
                object obj = ResourceManager.GetObject("Circle_help24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Circle_help32x32 {
            get {
                object obj = ResourceManager.GetObject("Circle_help32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Circle_help64x64 {
            get {
                object obj = ResourceManager.GetObject("Circle_help64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clear_16x16 {
            get {
                object obj = ResourceManager.GetObject("Clear_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clear_32x32 {
            get {
                object obj = ResourceManager.GetObject("Clear_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clear_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Clear_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clip_paper16x16 {
            get {
                object obj = ResourceManager.GetObject("Clip_paper16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clip_paper24x24 {
            get {
                object obj = ResourceManager.GetObject("Clip_paper24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clip_paper32x32 {
            get {
                object obj = ResourceManager.GetObject("Clip_paper32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clip_paper64x64 {
            get {
                object obj = ResourceManager.GetObject("Clip_paper64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clipboard_Paste16x16 {
            get {
                object obj = ResourceManager.GetObject("Clipboard_Paste16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clipboard_Paste32x32 {
            get {
                object obj = ResourceManager.GetObject("Clipboard_Paste32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Clipboard_Paste64x64 {
            get {
                object obj = ResourceManager.GetObject("Clipboard_Paste64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Close_16x16 {
            get {
                object obj = ResourceManager.GetObject("Close_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Close_32x32 {
            get {
                object obj = ResourceManager.GetObject("Close_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap cloud_sync_32 {
            get {
                object obj = ResourceManager.GetObject("cloud-sync_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap codewars_icon_32x32 {
            get {
                object obj = ResourceManager.GetObject("codewars_icon_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap codewars_icon_64x64 {
            get {
                object obj = ResourceManager.GetObject("codewars_icon_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap collapse_all_16 {
            get {
                object obj = ResourceManager.GetObject("collapse_all_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Column_building_pillar16x16 {
            get {
                object obj = ResourceManager.GetObject("Column_building_pillar16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Column_building_pillar32x32 {
            get {
                object obj = ResourceManager.GetObject("Column_building_pillar32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Column_building_pillar64x64 {
            get {
                object obj = ResourceManager.GetObject("Column_building_pillar64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Column2_16x16 {
            get {
                object obj = ResourceManager.GetObject("Column2_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Construction_worker16x16 {
            get {
                object obj = ResourceManager.GetObject("Construction_worker16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Construction_worker32x32 {
            get {
                object obj = ResourceManager.GetObject("Construction_worker32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Construction_worker64x64 {
            get {
                object obj = ResourceManager.GetObject("Construction_worker64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Contact_32x32 {
            get {
                object obj = ResourceManager.GetObject("Contact_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap contractor_icon_64x64 {
            get {
                object obj = ResourceManager.GetObject("contractor_icon_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Copy_move_paste_square16x16 {
            get {
                object obj = ResourceManager.GetObject("Copy_move_paste_square16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Copy_move_paste_square32x32 {
            get {
                object obj = ResourceManager.GetObject("Copy_move_paste_square32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Copy_move_paste_square64x64 {
            get {
                object obj = ResourceManager.GetObject("Copy_move_paste_square64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Crown_king_queen_royal_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Crown_king_queen_royal_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Crown_king_queen_royal_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Crown_king_queen_royal_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Crown_king_queen_royal_icon64x64 {
            get {
                object obj = ResourceManager.GetObject("Crown_king_queen_royal_icon64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Current_flash_electric32x32 {
            get {
                object obj = ResourceManager.GetObject("Current_flash_electric32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Current_flash_electric48x48 {
            get {
                object obj = ResourceManager.GetObject("Current_flash_electric48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Current_flash_electric64x64 {
            get {
                object obj = ResourceManager.GetObject("Current_flash_electric64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Current_work_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Current_work_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Cylinder_gentlemen_groom_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Cylinder_gentlemen_groom_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Cylinder_gentlemen_groom_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Cylinder_gentlemen_groom_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Cylinder_gentlemen_groom_icon64x64 {
            get {
                object obj = ResourceManager.GetObject("Cylinder_gentlemen_groom_icon64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Danger_dead16x16 {
            get {
                object obj = ResourceManager.GetObject("Danger_dead16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Danger_dead32x32 {
            get {
                object obj = ResourceManager.GetObject("Danger_dead32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Danger_dead64x64 {
            get {
                object obj = ResourceManager.GetObject("Danger_dead64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Database_16x16 {
            get {
                object obj = ResourceManager.GetObject("Database_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap dc_marvel_spiderman_superhero_superheroes_icon_16x16 {
            get {
                object obj = ResourceManager.GetObject("dc_marvel_spiderman_superhero_superheroes_icon_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap dc_marvel_spiderman_superhero_superheroes_icon_32x32 {
            get {
                object obj = ResourceManager.GetObject("dc_marvel_spiderman_superhero_superheroes_icon_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Delete_16x16 {
            get {
                object obj = ResourceManager.GetObject("Delete_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Delete_32x32 {
            get {
                object obj = ResourceManager.GetObject("Delete_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Delete16x16 {
            get {
                object obj = ResourceManager.GetObject("Delete16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Delete32x32 {
            get {
                object obj = ResourceManager.GetObject("Delete32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Delete64x64 {
            get {
                object obj = ResourceManager.GetObject("Delete64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DeleteAct16x16 {
            get {
                object obj = ResourceManager.GetObject("DeleteAct16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DeleteAct32x32 {
            get {
                object obj = ResourceManager.GetObject("DeleteAct32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DeleteAct64x64 {
            get {
                object obj = ResourceManager.GetObject("DeleteAct64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DiadocLogo_16 {
            get {
                object obj = ResourceManager.GetObject("DiadocLogo_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DiadocLogo_32 {
            get {
                object obj = ResourceManager.GetObject("DiadocLogo_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap doc_folder_32 {
            get {
                object obj = ResourceManager.GetObject("doc_folder_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Document_Blue16x16 {
            get {
                object obj = ResourceManager.GetObject("Document_Blue16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Document_Blue32x32 {
            get {
                object obj = ResourceManager.GetObject("Document_Blue32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Document_Blue64x64 {
            get {
                object obj = ResourceManager.GetObject("Document_Blue64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Document_done_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Document_done_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Document_forbidden_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Document_forbidden_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Document_forbidden_icon32x321 {
            get {
                object obj = ResourceManager.GetObject("Document_forbidden_icon32x321", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DocumentMap_16x16 {
            get {
                object obj = ResourceManager.GetObject("DocumentMap_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap DoubleNext_16x16 {
            get {
                object obj = ResourceManager.GetObject("DoubleNext_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap down_from_cloud_16 {
            get {
                object obj = ResourceManager.GetObject("down_from_cloud_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Download_16x16 {
            get {
                object obj = ResourceManager.GetObject("Download_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Download_load_32x32 {
            get {
                object obj = ResourceManager.GetObject("Download_load_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Download_load_64x64 {
            get {
                object obj = ResourceManager.GetObject("Download_load_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Edit_16x16 {
            get {
                object obj = ResourceManager.GetObject("Edit_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Edit_32x32 {
            get {
                object obj = ResourceManager.GetObject("Edit_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Error_32x32 {
            get {
                object obj = ResourceManager.GetObject("Error_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Export_32x32 {
            get {
                object obj = ResourceManager.GetObject("Export_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Factory_industrial16x16 {
            get {
                object obj = ResourceManager.GetObject("Factory_industrial16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Factory_industrial32x32 {
            get {
                object obj = ResourceManager.GetObject("Factory_industrial32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Factory_industrial64x64 {
            get {
                object obj = ResourceManager.GetObject("Factory_industrial64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Factory16x16 {
            get {
                object obj = ResourceManager.GetObject("Factory16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Factory32x32 {
            get {
                object obj = ResourceManager.GetObject("Factory32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Factory64x64 {
            get {
                object obj = ResourceManager.GetObject("Factory64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Feature_32x32 {
            get {
                object obj = ResourceManager.GetObject("Feature_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap File_rar_winrar16x16 {
            get {
                object obj = ResourceManager.GetObject("File_rar_winrar16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap File_rar_winrar32x32 {
            get {
                object obj = ResourceManager.GetObject("File_rar_winrar32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap File_rar_winrar64x64 {
            get {
                object obj = ResourceManager.GetObject("File_rar_winrar64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap File_zip_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("File_zip_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap File_zip_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("File_zip_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap File_zip_icon64x64 {
            get {
                object obj = ResourceManager.GetObject("File_zip_icon64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Filter16x16 {
            get {
                object obj = ResourceManager.GetObject("Filter16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Filter32x32 {
            get {
                object obj = ResourceManager.GetObject("Filter32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Filter64x64 {
            get {
                object obj = ResourceManager.GetObject("Filter64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Find_16x16 {
            get {
                object obj = ResourceManager.GetObject("Find_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Find_32x32 {
            get {
                object obj = ResourceManager.GetObject("Find_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Gear_process16x16 {
            get {
                object obj = ResourceManager.GetObject("Gear_process16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Gear_process24x24 {
            get {
                object obj = ResourceManager.GetObject("Gear_process24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Gear_process32x32 {
            get {
                object obj = ResourceManager.GetObject("Gear_process32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Gear_process64x64 {
            get {
                object obj = ResourceManager.GetObject("Gear_process64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Gear_settings16x16 {
            get {
                object obj = ResourceManager.GetObject("Gear_settings16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Gear_settings32x32 {
            get {
                object obj = ResourceManager.GetObject("Gear_settings32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Gear_settings64x64 {
            get {
                object obj = ResourceManager.GetObject("Gear_settings64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hide_16x16 {
            get {
                object obj = ResourceManager.GetObject("Hide_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hierarchy_structure_org_alt16x16 {
            get {
                object obj = ResourceManager.GetObject("Hierarchy_structure_org_alt16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hierarchy_structure_org_alt32x32 {
            get {
                object obj = ResourceManager.GetObject("Hierarchy_structure_org_alt32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hierarchy_structure_org_alt64x64 {
            get {
                object obj = ResourceManager.GetObject("Hierarchy_structure_org_alt64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hierarchy_structure_org16x16 {
            get {
                object obj = ResourceManager.GetObject("Hierarchy_structure_org16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hierarchy_structure_org32x32 {
            get {
                object obj = ResourceManager.GetObject("Hierarchy_structure_org32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hierarchy_structure_org64x64 {
            get {
                object obj = ResourceManager.GetObject("Hierarchy_structure_org64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Home_main16x16 {
            get {
                object obj = ResourceManager.GetObject("Home_main16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Home_main32x32 {
            get {
                object obj = ResourceManager.GetObject("Home_main32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Home_main64x64_ {
            get {
                object obj = ResourceManager.GetObject("Home_main64x64_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hosting16x16 {
            get {
                object obj = ResourceManager.GetObject("Hosting16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hosting32x32 {
            get {
                object obj = ResourceManager.GetObject("Hosting32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Hosting64x64 {
            get {
                object obj = ResourceManager.GetObject("Hosting64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Info_16x16 {
            get {
                object obj = ResourceManager.GetObject("Info_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Information_32x32 {
            get {
                object obj = ResourceManager.GetObject("Information_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap inner_logo {
            get {
                object obj = ResourceManager.GetObject("inner_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Key_main_password16x16 {
            get {
                object obj = ResourceManager.GetObject("Key_main_password16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Key_main_password32x32 {
            get {
                object obj = ResourceManager.GetObject("Key_main_password32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Key_main_password64x64 {
            get {
                object obj = ResourceManager.GetObject("Key_main_password64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap License_manager_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("License_manager_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Line_site16x16 {
            get {
                object obj = ResourceManager.GetObject("Line_site16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Line_site32x32 {
            get {
                object obj = ResourceManager.GetObject("Line_site32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Line_site64x64 {
            get {
                object obj = ResourceManager.GetObject("Line_site64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap link_10002964 {
            get {
                object obj = ResourceManager.GetObject("link_10002964", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Link_tools16x16 {
            get {
                object obj = ResourceManager.GetObject("Link_tools16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Link_tools32x32 {
            get {
                object obj = ResourceManager.GetObject("Link_tools32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Link_tools64x64 {
            get {
                object obj = ResourceManager.GetObject("Link_tools64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap LoadFrom_16x16 {
            get {
                object obj = ResourceManager.GetObject("LoadFrom_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap LoadFrom_32x32 {
            get {
                object obj = ResourceManager.GetObject("LoadFrom_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Lock_security_padlock_secure_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Lock_security_padlock_secure_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Lock_security_padlock_secure_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Lock_security_padlock_secure_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Lock_security_padlock_secure_icon64x64 {
            get {
                object obj = ResourceManager.GetObject("Lock_security_padlock_secure_icon64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap main_background {
            get {
                object obj = ResourceManager.GetObject("main_background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MoveDown_16x16 {
            get {
                object obj = ResourceManager.GetObject("MoveDown_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Next_16x16 {
            get {
                object obj = ResourceManager.GetObject("Next_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap OperatingSystem_16x16 {
            get {
                object obj = ResourceManager.GetObject("OperatingSystem_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap OperatingSystem_32x32 {
            get {
                object obj = ResourceManager.GetObject("OperatingSystem_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Package_product_shipment16x16 {
            get {
                object obj = ResourceManager.GetObject("Package_product_shipment16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap password_change {
            get {
                object obj = ResourceManager.GetObject("password_change", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap password_change_16 {
            get {
                object obj = ResourceManager.GetObject("password_change_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Paste_16x16 {
            get {
                object obj = ResourceManager.GetObject("Paste_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Paste_32x32 {
            get {
                object obj = ResourceManager.GetObject("Paste_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Premium_pencil_icon_16x16 {
            get {
                object obj = ResourceManager.GetObject("Premium_pencil_icon_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Prev_16x16 {
            get {
                object obj = ResourceManager.GetObject("Prev_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Profiles_16x16 {
            get {
                object obj = ResourceManager.GetObject("Profiles_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Profiles_32x32 {
            get {
                object obj = ResourceManager.GetObject("Profiles_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Profiles_32x321 {
            get {
                object obj = ResourceManager.GetObject("Profiles_32x321", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Project_16x16 {
            get {
                object obj = ResourceManager.GetObject("Project_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Project_32x32 {
            get {
                object obj = ResourceManager.GetObject("Project_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Properties_16x16 {
            get {
                object obj = ResourceManager.GetObject("Properties_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Properties_32x32 {
            get {
                object obj = ResourceManager.GetObject("Properties_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_down_arrow16x16 {
            get {
                object obj = ResourceManager.GetObject("Purple_down_arrow16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_down_arrow32x32 {
            get {
                object obj = ResourceManager.GetObject("Purple_down_arrow32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_left_arrow16x16 {
            get {
                object obj = ResourceManager.GetObject("Purple_left_arrow16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_left_arrow32x32 {
            get {
                object obj = ResourceManager.GetObject("Purple_left_arrow32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_right_arrow16x16 {
            get {
                object obj = ResourceManager.GetObject("Purple_right_arrow16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_right_arrow32x32 {
            get {
                object obj = ResourceManager.GetObject("Purple_right_arrow32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_right_arrow48x48 {
            get {
                object obj = ResourceManager.GetObject("Purple_right_arrow48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_up_arrow16x16 {
            get {
                object obj = ResourceManager.GetObject("Purple_up_arrow16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Purple_up_arrow32x32 {
            get {
                object obj = ResourceManager.GetObject("Purple_up_arrow32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Question_mark_circle16x16 {
            get {
                object obj = ResourceManager.GetObject("Question_mark_circle16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Question_mark_circle24x24 {
            get {
                object obj = ResourceManager.GetObject("Question_mark_circle24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Question_mark_circle32x32 {
            get {
                object obj = ResourceManager.GetObject("Question_mark_circle32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Question_mark_circle64x64 {
            get {
                object obj = ResourceManager.GetObject("Question_mark_circle64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Radio_16x16 {
            get {
                object obj = ResourceManager.GetObject("Radio_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Recurrence_16x16 {
            get {
                object obj = ResourceManager.GetObject("Recurrence_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Red_dictionary_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Red_dictionary_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Red_dictionary_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Red_dictionary_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Red_dictionary_icon64x64 {
            get {
                object obj = ResourceManager.GetObject("Red_dictionary_icon64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Refresh_16x16 {
            get {
                object obj = ResourceManager.GetObject("Refresh_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Refresh_32x32 {
            get {
                object obj = ResourceManager.GetObject("Refresh_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Refresh_globe_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("Refresh_globe_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Remove_16x16 {
            get {
                object obj = ResourceManager.GetObject("Remove_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Remove_16x161 {
            get {
                object obj = ResourceManager.GetObject("Remove_16x161", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reorder_16x16 {
            get {
                object obj = ResourceManager.GetObject("Reorder_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reorder_32x32 {
            get {
                object obj = ResourceManager.GetObject("Reorder_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reorder_64x64 {
            get {
                object obj = ResourceManager.GetObject("Reorder_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Repair_tool_screwdriver16x16 {
            get {
                object obj = ResourceManager.GetObject("Repair_tool_screwdriver16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Repair_tool_screwdriver24x24 {
            get {
                object obj = ResourceManager.GetObject("Repair_tool_screwdriver24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Repair_tool_screwdriver32x32 {
            get {
                object obj = ResourceManager.GetObject("Repair_tool_screwdriver32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Repair_tool_screwdriver64x64 {
            get {
                object obj = ResourceManager.GetObject("Repair_tool_screwdriver64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reports16x16 {
            get {
                object obj = ResourceManager.GetObject("Reports16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reports32x32 {
            get {
                object obj = ResourceManager.GetObject("Reports32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Reports64x64 {
            get {
                object obj = ResourceManager.GetObject("Reports64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Save_16x16 {
            get {
                object obj = ResourceManager.GetObject("Save_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SaveAll_16x16 {
            get {
                object obj = ResourceManager.GetObject("SaveAll_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SaveAndNew_16x16 {
            get {
                object obj = ResourceManager.GetObject("SaveAndNew_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SaveAs_16x16 {
            get {
                object obj = ResourceManager.GetObject("SaveAs_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SaveTo_16x16 {
            get {
                object obj = ResourceManager.GetObject("SaveTo_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SaveTo_32x32 {
            get {
                object obj = ResourceManager.GetObject("SaveTo_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SbisDocBackground {
            get {
                object obj = ResourceManager.GetObject("SbisDocBackground", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap SbisDocBackgroundWellanex {
            get {
                object obj = ResourceManager.GetObject("SbisDocBackgroundWellanex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SbisDocumentBackground2 {
            get {
                object obj = ResourceManager.GetObject("SbisDocumentBackground2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SbisDocumentBackground21 {
            get {
                object obj = ResourceManager.GetObject("SbisDocumentBackground21", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SbisDocumentBackground22 {
            get {
                object obj = ResourceManager.GetObject("SbisDocumentBackground22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SbisLogo {
            get {
                object obj = ResourceManager.GetObject("SbisLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap SbisLogo16x16 {
            get {
                object obj = ResourceManager.GetObject("SbisLogo16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap secure_32 {
            get {
                object obj = ResourceManager.GetObject("secure_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap shopping_bag {
            get {
                object obj = ResourceManager.GetObject("shopping-bag", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Show_16x16 {
            get {
                object obj = ResourceManager.GetObject("Show_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Signature_solid16x16 {
            get {
                object obj = ResourceManager.GetObject("Signature_solid16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Signature_solid32x32 {
            get {
                object obj = ResourceManager.GetObject("Signature_solid32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Signature_solid64x64 {
            get {
                object obj = ResourceManager.GetObject("Signature_solid64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Speed_fast_stopwatch_timer_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("Speed_fast_stopwatch_timer_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Speed_fast_stopwatch_timer_icon32x32__2_ {
            get {
                object obj = ResourceManager.GetObject("Speed_fast_stopwatch_timer_icon32x32 (2)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap splash_6 {
            get {
                object obj = ResourceManager.GetObject("splash_6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap splash_background {
            get {
                object obj = ResourceManager.GetObject("splash_background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap splash5_50 {
            get {
                object obj = ResourceManager.GetObject("splash5_50", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap State_Validation_Valid_48x48 {
            get {
                object obj = ResourceManager.GetObject("State_Validation_Valid_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap State_Validation_Warning_48x48 {
            get {
                object obj = ResourceManager.GetObject("State_Validation_Warning_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }

        public static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Table_32x32 {
            get {
                object obj = ResourceManager.GetObject("Table_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Tag_16x16 {
            get {
                object obj = ResourceManager.GetObject("Tag_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap taxcom32 {
            get {
                object obj = ResourceManager.GetObject("taxcom32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TextBox_16x16 {
            get {
                object obj = ResourceManager.GetObject("TextBox_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TextBox_16x161 {
            get {
                object obj = ResourceManager.GetObject("TextBox_16x161", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap tools_new_32 {
            get {
                object obj = ResourceManager.GetObject("tools_new_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TreeView_16x16 {
            get {
                object obj = ResourceManager.GetObject("TreeView_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TreeView_32x32 {
            get {
                object obj = ResourceManager.GetObject("TreeView_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap type_icon16x16 {
            get {
                object obj = ResourceManager.GetObject("type_icon16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap type_icon32x32 {
            get {
                object obj = ResourceManager.GetObject("type_icon32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap type_icon64x64 {
            get {
                object obj = ResourceManager.GetObject("type_icon64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Unchain_linked16x16 {
            get {
                object obj = ResourceManager.GetObject("Unchain_linked16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Unchain_linked24x24 {
            get {
                object obj = ResourceManager.GetObject("Unchain_linked24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Unchain_linked32x32 {
            get {
                object obj = ResourceManager.GetObject("Unchain_linked32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Unchain_linked64x64 {
            get {
                object obj = ResourceManager.GetObject("Unchain_linked64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap UnCheckBox2_32x32 {
            get {
                object obj = ResourceManager.GetObject("UnCheckBox2_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap unfold_all_16 {
            get {
                object obj = ResourceManager.GetObject("unfold_all_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Upload_16x16 {
            get {
                object obj = ResourceManager.GetObject("Upload_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap UserGroup_16x16 {
            get {
                object obj = ResourceManager.GetObject("UserGroup_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ViewCamera16x16 {
            get {
                object obj = ResourceManager.GetObject("ViewCamera16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ViewCamera24x24 {
            get {
                object obj = ResourceManager.GetObject("ViewCamera24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ViewCamera32x32 {
            get {
                object obj = ResourceManager.GetObject("ViewCamera32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ViewCamera64x64 {
            get {
                object obj = ResourceManager.GetObject("ViewCamera64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ViewSetting_32x32 {
            get {
                object obj = ResourceManager.GetObject("ViewSetting_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Windows_32x32 {
            get {
                object obj = ResourceManager.GetObject("Windows_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard_32x32 {
            get {
                object obj = ResourceManager.GetObject("Wizard_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wrench_repair_16x16 {
            get {
                object obj = ResourceManager.GetObject("Wrench_repair_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Yellow_mail_envelope16x16 {
            get {
                object obj = ResourceManager.GetObject("Yellow_mail_envelope16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Yellow_mail_envelope32x32 {
            get {
                object obj = ResourceManager.GetObject("Yellow_mail_envelope32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Yellow_mail_envelope64x64 {
            get {
                object obj = ResourceManager.GetObject("Yellow_mail_envelope64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap YellowFilter_32x32_ {
            get {
                object obj = ResourceManager.GetObject("YellowFilter_32x32)", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zoom_16x16 {
            get {
                object obj = ResourceManager.GetObject("Zoom_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Выгрузка_Диадок_2 {
            get {
                object obj = ResourceManager.GetObject("Выгрузка_Диадок_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Гифка {
            get {
                object obj = ResourceManager.GetObject("Гифка", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Гифка_СБИС {
            get {
                object obj = ResourceManager.GetObject("Гифка_СБИС", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ИзДиадок_апрель {
            get {
                object obj = ResourceManager.GetObject("ИзДиадок_апрель", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Lanmeno {
            get {
                object obj = ResourceManager.GetObject("Lanmeno", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Lanmeno_гифка_2022 {
            get {
                object obj = ResourceManager.GetObject("Lanmeno_гифка_2022", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap последний_кадр {
            get {
                object obj = ResourceManager.GetObject("последний_кадр", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Сбис_статика_1 {
            get {
                object obj = ResourceManager.GetObject("Сбис_статика_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Сбис_статика_2 {
            get {
                object obj = ResourceManager.GetObject("Сбис_статика_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Сбис_статика_3 {
            get {
                object obj = ResourceManager.GetObject("Сбис_статика_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
