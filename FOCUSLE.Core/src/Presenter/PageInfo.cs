/*
 * Holds notification text and links for the pages. SetNotification splits one message into a plain
 * part, a link from the first <html>...</html> pair and a ticker text from the first
 * <telop>...</telop> pair, and the getters return the stored parts.
 */
using System;
using System.Text.RegularExpressions;


namespace FOCUSLE.Presenter
{
    public class PageInfo
    {
        private string Notification1 = "";
        private string Notification2 = "";
        private string Link1 = "";
        private string CustomerPageLink = "";

        public void SetNotification(string input)
        {
            // The non-greedy pattern stops at the first closing tag; since . doesn't match a
            // newline by default, a pair split across lines isn't found and the field becomes
            // null.
            Match matchLink = Regex.Match(input, "<html>(.*?)</html>");

            if (matchLink.Success)
            {
                this.Link1 = matchLink.Groups[1].Value;
             
            }
            else
            {
                this.Link1 = null;
            }
            Match matchtelop = Regex.Match(input, "<telop>(.*?)</telop>");
            if (matchtelop.Success)
            {
                this.Notification2 = matchtelop.Groups[1].Value;
            }
            else
            {
                this.Notification2 = null;
            }

            // Notification1 is the text before whichever opening tag comes first, or the whole
            // input when neither exists. Example: for "Hi<telop>T</telop><html>u</html>"
            // index_telops is 2 and index_html is 18, so the else branch cuts at 2 and gives "Hi".
            int index_html =input.IndexOf("<html>");
            int index_telops = input.IndexOf("<telop>");
            if (index_html<0&&index_telops<0)// if both don't exist
            {
                this.Notification1 = input;

            }
            else
            {
                if (index_html<index_telops)
                {
                    if (index_html>=0)//if "<html>" exists;
                    {
                        this.Notification1 = input.Substring(0, index_html);

                    }
                    else
                    {
                        this.Notification1 = input.Substring(0, index_telops);
                    }
                }
                else
                {
                    if (index_telops>=0)
                    {
                        this.Notification1 = input.Substring(0, index_telops);
                    }
                    else
                    {
                        this.Notification1 = input.Substring(0, index_html);
                    }
                }
            }
        }

        public void SetCustomerPageLink(string input)
        {
            this.CustomerPageLink = input;
        }

        public string GetNotification1()
        {
            return this.Notification1;
        }
        public string GetNotification2()
        {
            return this.Notification2;
        }
        public string GetLink1()
        {
            return this.Link1;
        }
        public string GetCustomerPageLink()
        {
            return this.CustomerPageLink;
        }

    }
}
