/*
 * An uploaded image: id, upload time, raw bytes, MIME type and the file name it came with.
 */
using System;

namespace RenreLia.Model.Images
{
    public class ImageDTO
    {
        public Guid Id { get; set; }
        public DateTime UploadedDate { get; set; }
        public byte[] Content { get; set; }
        public string MimeType { get; set; }
        public string OriginalFilename { get; set; }
    }
}
