namespace SelneRex.Static
{
    /// <summary>
    /// Keys of the picture page's texts, for ViewHelper.GetTestoByKey and SetTestoByKey.
    /// </summary>
    internal static class MessagesKeys
    {
        public const string helpEditing = "helpEditing";
        public const string registrazione_intervento_default_photo_string = "registrazione_intervento_default_photo_string";
        public const string adialog_downloaded_images_folder_problem = "adialog_downloaded_images_folder_problem";
        public const string adialog_gallery_app_not_installed = "adialog_gallery_app_not_installed";
        public const string deviceDoesNotHaveAnyGalleryAppInstalled = "deviceDoesNotHaveAnyGalleryAppInstalled";
        public const string toast__camera_added_for_physical_storage_alert = "toast__camera_added_for_physical_storage_alert";
        public const string toast__gallery_added_for_physical_storage_alert = "toast__gallery_added_for_physical_storage_alert";
        public const string salva = "salva";
        public const string salva_altro = "salva_altro";
        public const string aggiungi_foto = "aggiungi_foto";
        public const string galleria = "galleria";
        public const string fine_importazione = "fine_importazione";
    }
}
