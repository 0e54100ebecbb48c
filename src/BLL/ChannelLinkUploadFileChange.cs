using System;

namespace Lanravia.BLL
{
    /// <summary>
    /// Moves files referenced by every link record into the current upload location and reports how
    /// many moves succeeded and failed.
    /// </summary>
    public class ChannelLinkUploadFileChange : UploadFileChange
    {
        public override (long, long) Change()
        {
            long success = 0, error = 0;
            // Paths that already start with this root are treated as done and skipped, so running
            // the pass again does not copy them twice.
            var rootUrl = Lanravia.UploadHelper.FileUpload.GetRootUrl();

            var list = LinkManager.GetAllList();
            if (list != null && list.Count > 0)
            {
                foreach (var model in list)
                {
                    if(!string.IsNullOrWhiteSpace(model.img) && !model.img.StartsWith(rootUrl))
                    {
                        // The icon (img) and the image both use the link icon upload type and are
                        // keyed by the link ID.
                        var c = ChangeFilePath(model.img, Enum.UploadType.网站链接图标, model.ID);
                        if (c.Item1)
                        {
                            // The stored path is replaced only when the copy succeeded; on failure
                            // the old path stays and only the error count rises.
                            model.img = c.Item2;
                            success++;
                        }
                        else
                        {
                            error++;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(model.image) && !model.image.StartsWith(rootUrl))
                    {
                        var c = ChangeFilePath(model.image, Enum.UploadType.网站链接图标, model.ID);
                        if (c.Item1)
                        {
                            model.image = c.Item2;
                            success++;
                        }
                        else
                        {
                            error++;
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(model.comment))
                    {
                        // ChangeHtml returns success count, error count and the rewritten HTML;
                        // the HTML is stored whatever the counts are.
                        var c = ChangeHtml(model.comment, model.ID);
                        model.comment = c.Item3;
                        success += c.Item1;
                        error += c.Item2;
                    }
                }
                // All records are written back in one update after the loop, including records
                // with no changes, so the in-memory edits persist only here.
                DAL.LinkServices.Update(list);
            }
            return (success, error);
        }
    }
}
