using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    // The cloud service client (not in the first commit), written from its callers. The service's address
    // is the profile's DraveFenOnlineSettings.ServerAddress; stubs/DraveFenOnlineServer answers it on this machine.
    internal static class DraveFenOnline
    {
        internal class UserLoginViewModel
        {
            public string UserName { get; set; }
            public string PassWord { get; set; }
            public bool Check4Changes { get; set; }
        }

        internal class CustomerTeamViewModel
        {
            public string Name { get; set; }
            public int CustomerTeamUniqueId { get; set; }
        }

        internal class User
        {
            public string Token { get; set; }
            public DateTime Expires { get; set; }
            public List<CustomerTeamViewModel> myTeams { get; set; }
        }

        internal class Team
        {
            internal int TeamNumber;
            internal string Name;
        }

        internal static User LTOUser;
        internal static Team CurrentTeam;
        internal static DateTime NextTry;
        internal static DateTime TokenExpiry;
        internal static string LastError = "";
        internal static string CurrentFilename;

        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private static DraveFenOnlineSettings Settings => UserProfile.Instance.DraveFenOnlineSettings;
        private static Uri Address(string path) => new Uri(new Uri(Settings.ServerAddress), path);

        /// <summary>Logs on; LTOUser holds the user and its teams when the service accepts.</summary>
        internal static async Task<bool> GetUserLogin(UserLoginViewModel login)
        {
            try
            {
                // Not back to the caller's thread: Authenticate waits for the result there (SelectTeam_Click on the UI thread).
                HttpResponseMessage response = await client.PostAsync(Address("api/login"), new StringContent(JsonConvert.SerializeObject(login), Encoding.UTF8, "application/json")).ConfigureAwait(false);
                string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    LastError = text;
                    return false;
                }
                LTOUser = JsonConvert.DeserializeObject<User>(text);
                TokenExpiry = LTOUser.Expires;
                LastError = "";
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        /// <summary>True when the service answers and the user's token is still valid.</summary>
        internal static async Task<bool> DoConnectionCheckAsync()
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(Address("api/ping"));
                return response.IsSuccessStatusCode && LTOUser != null && TokenExpiry > DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        /// <summary>Logs on again with the saved user name and password.</summary>
        internal static bool Authenticate(MainForm form, bool renew)
        {
            if (!Settings.SavePassword || string.IsNullOrEmpty(Settings.Password) || string.IsNullOrEmpty(Settings.UserName)) return false;
            string password = new StringEncrypt().DecryptStringAES(Convert.FromBase64String(Settings.Password));
            if (!GetUserLogin(new UserLoginViewModel { UserName = Settings.UserName, PassWord = password, Check4Changes = renew }).Result) return false;
            // The team as the log-on window sets it (MainForm.Logon2LTO): the default team, else the user's first.
            CustomerTeamViewModel team = LTOUser.myTeams.Find(t => t.CustomerTeamUniqueId == Settings.DefaultTeamId) ?? (LTOUser.myTeams.Count > 0 ? LTOUser.myTeams[0] : null);
            if (team != null)
            {
                CurrentTeam = new Team { TeamNumber = team.CustomerTeamUniqueId, Name = team.Name };
                Settings.DefaultTeamId = team.CustomerTeamUniqueId;
            }
            return true;
        }

        /// <summary>Uploads a data file to the current team; on success it leaves the queue (MainForm.Files2LTO).</summary>
        internal static bool UploadLTO(string filename, bool keep)
        {
            CurrentFilename = filename;
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, Address("api/upload?team=" + (CurrentTeam == null ? 0 : CurrentTeam.TeamNumber) + "&name=" + Uri.EscapeDataString(Path.GetFileName(filename)))))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", LTOUser.Token);
                    request.Content = new ByteArrayContent(File.ReadAllBytes(filename));
                    HttpResponseMessage response = client.SendAsync(request).Result;
                    LastError = response.IsSuccessStatusCode ? "" : response.Content.ReadAsStringAsync().Result;
                    if (response.IsSuccessStatusCode && !keep) MainForm.Files2LTO.Remove(filename);
                    return response.IsSuccessStatusCode;
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                MainForm.WriteErrorLog(ex.ToString());
                return false;
            }
            finally
            {
                CurrentFilename = string.Empty;
            }
        }

        /// <summary>Shows the online menu as signed on or off.</summary>
        internal static void ShowLTOMenu(this RadMenuItem menu, bool online) => menu.Image = online ? Properties.Resources.LTOOnline : Properties.Resources.LTOOffline;
    }

    /// <summary>LIF files found at download, kept until the next online log-on.</summary>
    internal static class DownloadLif
    {
        internal static List<string> LifPaths = new List<string>();
    }

    public partial class DraveFenOnlineSettings
    {
        /// <summary>The service's address; a run points it at this machine.</summary>
        public string ServerAddress { get; set; } = "http://127.0.0.1:8086/";
    }
}
