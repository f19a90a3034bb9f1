/*
 * Builds the app's navigation menu. MenuBusiness holds three menu trees: a hard-coded base list
 * shown before any server response, and cached lists fetched from the menu API for signed-out and
 * signed-in sessions. LoadMenu refreshes the cache through Session, which must be set first, and
 * GetMenuList picks the best available tree and returns a filtered copy. The MenuGroupModel and
 * MenuItemModel copy constructors do the filtering, recursing through submenus. They drop items
 * the device or sign-in state does not allow and drop groups and submenus left empty, leaving the
 * cached trees unchanged.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Shared.Core.Helpers;
using Shared.Core.Interfaces;

namespace Shared.Core.Models
{
    public class MenuBusiness
    {
        public MenuBusiness()
        {
            // Building the base list here guarantees GetMenuList always has a fallback tree.
            this.LoadBaseList();
        }
        public ISession Session { get; set; }
        //Temporary until the Api exists
        private MenuModel _baseList;
        /// <summary>
        /// Signed-out menu, fetched only while it is still null and then reused.
        /// </summary>
        private MenuModel _NonAuthenList;
        /// <summary>
        /// Signed-in menu, replaced on every successful signed-in load and cleared on any
        /// signed-out load.
        /// </summary>
        private MenuModel _AuthenList;

        private void LoadBaseList()
        {
            _baseList = new MenuModel();

            //Accounts
            MenuGroupModel grpMyAccounts = new MenuGroupModel { Title = "ACCOUNTS", Layout = "Horizontal" };
            // This item requires authentication, so GetMenuList(false) removes it and then drops
            // the whole ACCOUNTS group as empty. The Support items stay visible to everyone.
            grpMyAccounts.Items.Add(new MenuItemModel
            {
                IconGlyph = "E905",
                IconCssStyle = "biticon-cash14",
                Title = "ACCOUNTS",
                Url = "/mobilev2/returneditemslist",
                Authenticated = true
            });
            _baseList.Groups.Add(grpMyAccounts);

            //Support
            MenuGroupModel grpSupport = new MenuGroupModel { Title = "Support", Layout = "Horizontal" };
            grpSupport.Items.Add(new MenuItemModel { IconGlyph = "E916", IconCssStyle = "biticon-Locations21", Title = "CUSTOMER SERVICE", Target = "Modal", Url = "~/docs/viewdocument/?name=MobileContacts" });
            grpSupport.Items.Add(new MenuItemModel { IconGlyph = "E92E", IconCssStyle = "biticon-tool305", Title = "DIAGNOSTICS", Target = "Modal", Url = "~/portal/diagnostics" });
            _baseList.Groups.Add(grpSupport);
        }
        /// <summary>
        /// we finally get a menu response and load it
        /// </summary>
        public Task<MobileResponse> LoadMenu()
        {
            // The returned task completes with a response rather than faulting; failures show up
            // as HasError.
            var taskComplete = new TaskCompletionSource<MobileResponse>();

            Task.Run(async () =>
            {
                try
                {
                    MobileResponse response = null;

                    // Any status at or above LoggedInGuid counts as signed in, so the numeric
                    // order of SessionStatus matters here.
                    bool isAuthenticated = (int)Session.SessionStatus >= (int)SessionStatus.LoggedInGuid;
                    if (!isAuthenticated)
                    {
                        // Clears the signed-in menu so a later GetMenuList(true) does not return
                        // one left from an earlier session.
                        _AuthenList = null;
                    }
                    // Trace: the first signed-out call fetches and caches _NonAuthenList, and
                    // later signed-out calls skip the request. Every signed-in call fetches again
                    // into _AuthenList.
                    if (_NonAuthenList == null || isAuthenticated)
                    {
                        // Item1 is the response status and Item2 the menu. On error the caches are
                        // left as they were and only the response is passed on.
                        var rs = await this.Session.SendApiRequestAsync<MenuModel>(
                              "/api/Menu/GetMenu", HttpMethod.Post, null);
                        if(!rs.Item1.HasError)
                        {
                            if (isAuthenticated)
                                _AuthenList = rs.Item2;
                            else _NonAuthenList = rs.Item2;
                        
                        }
                        response = rs.Item1;
                    }
                    else
                    {
                        // Served from cache, so a success response is produced without a request.
                        response = new MobileResponse() { HasError = false };
                    }

                    // The task completes through this call, or with an error response when the load
                    // throws, so the caller takes its failed-menu path.
                    taskComplete.TrySetResult(response);
                }
                catch (Exception)
                {
                    // A null Session also ends up here, because reading its status throws.
                    taskComplete.TrySetResult(new MobileResponse() { HasError = true });
                }
            });

            return taskComplete.Task;

        }

        /// <summary>
        /// isAuthenticated comes from the caller, not from Session. The signed-in list is used only
        /// when asked for and present; otherwise the signed-out list is used, then the base list.
        /// </summary>
        public List<MenuGroupModel> GetMenuList(bool isAuthenticated)
        {
            List<MenuGroupModel> menuList = null;
            List<MenuGroupModel> visibleGroups = null;
            if (isAuthenticated && this._AuthenList != null)
            {
                menuList = this._AuthenList.Groups;
            }
            if (menuList == null && this._NonAuthenList != null)
            {
                menuList = this._NonAuthenList.Groups;
            }
            if (menuList == null)
            {
                //we dont have any valid response and are just starting
                menuList = this._baseList.Groups;
            }
            visibleGroups = new List<MenuGroupModel>();

            for(int i = 0; i < menuList.Count; i++)
            {
                //this process will copy the records and only add the submenus that should be visible based on authenticaion
                MenuGroupModel newGroup = new MenuGroupModel(menuList[i], isAuthenticated);
               // Groups left with no visible items are dropped.
               if(newGroup.Items.Count >0 )
                    visibleGroups.Add(newGroup);
            }

           
            return visibleGroups;
        }
    }

    public class MenuGroupModel
    {
        private List<MenuItemModel> _items;
        public string Title { get; set; }
        public string IconGlyph { get; set; }
        public string IconCssStyle { get; set; }
        public string Layout { get; set; }

        /// <summary>
        /// Read-only reference; callers change the list itself, which is never replaced.
        /// </summary>
        public List<MenuItemModel> Items
        {
            get { return _items; }
        }

        public MenuGroupModel()
        {
            _items = new List<MenuItemModel>();
        }

        /// <summary>
        /// this constructor will assit with copying menues based on authentication settings
        /// if the SubMenus are showing.  If not then the SubMenus should not have any items
        /// </summary>
        internal MenuGroupModel(MenuGroupModel group, bool isAuthenticated)
        {
            // Builds a fresh list so the source group is not altered. Leaf items are added by
            // reference, while submenu items are rebuilt recursively.
            _items = new List<MenuItemModel>();
            this.Title = group.Title;
            this.IconGlyph = group.IconGlyph;
            this.IconCssStyle = group.IconCssStyle;
            this.Layout = group.Layout;
            for(int x = 0; x < group.Items.Count; x++)
            {
                // A submenu item is kept only when at least one of its groups still has items
                // after filtering. Its own Authenticated and deviceFeatures values are not
                // checked.
                if(group.Items[x].isSubMenu)
                {
                    MenuItemModel newSubMenu = new MenuItemModel(group.Items[x], isAuthenticated);
                    if (newSubMenu.Groups.Count > 0)
                        this._items.Add(newSubMenu);

                }else
                {
                    //We only add the item if the device Supports the feature or the
                    //item is set to all
                    if(group.Items[x].deviceFeatures == 0 || (group.Items[x].deviceFeatures & (int)App.Current.DeviceFeatures) != 0 )
                    {
                        //To be added the item has to be authenticated or if the item
                        //and a not authenticated user has look at this
                        if (isAuthenticated == group.Items[x].Authenticated ||
                           (!group.Items[x].Authenticated))
                            _items.Add(group.Items[x]);
                    }
                }
                
                
            }
        }
    }

    public class MenuItemModel
    {
        /// <summary>
        /// Created on first read of Groups. isSubMenu checks the field directly so it never
        /// allocates, and an empty list still counts as not a submenu.
        /// </summary>
        private List<MenuGroupModel> _groups;

        public string Title { get; set; }
        public string IconGlyph { get; set; }
        public string IconCssStyle { get; set; }
        public string Url { get; set; }
        public string Target { get; set; }
        /// <summary>
        /// When true, the item is shown only to signed-in callers; when false, it is shown to
        /// everyone, signed in or not.
        /// </summary>
        public bool Authenticated { get; set; }

        public string Key { get; set; }
        public bool isSubMenu => this._groups != null && this._groups.Count > 0;

        public bool ShowCloseBtn { get; set; }
        public string UserAgent { get; set; }
        /// <summary>
        /// Bitmask checked against App.Current.DeviceFeatures; 0 shows the item on every device,
        /// otherwise any shared bit shows it. For example, 6 against 4 gives 4 and is kept, while 6
        /// against 1 gives 0 and is dropped.
        /// </summary>
        public int deviceFeatures { get; set; }


        public List<MenuGroupModel> Groups
        {
            get
            {
                if (_groups == null)
                    _groups = new List<MenuGroupModel>();
                return _groups;
            }

        }

        public MenuItemModel()
        {

        }

        /// <summary>
        /// Copies the display and navigation fields, then rebuilds child groups through the
        /// filtering group constructor, keeping only groups that still have items.
        /// </summary>
        internal MenuItemModel(MenuItemModel item, bool isAuthenticated)
        {
            this.Title = item.Title;
            this.IconGlyph = item.IconGlyph;
            this.IconCssStyle = item.IconCssStyle;
            this.Url = item.Url;
            this.Target = item.Target;
            this.Authenticated = item.Authenticated;
            this.Key = item.Key;
            if(item.isSubMenu)
            {
                for(int x = 0; x < item.Groups.Count; x++)
                {
                    MenuGroupModel newGrp = new MenuGroupModel(item.Groups[x], isAuthenticated);
                    if (newGrp.Items.Count > 0)
                        this.Groups.Add(newGrp);
                }
            }
        }
    }

    public class MenuModel
    {
        private List<MenuGroupModel> _Items;

        public MenuModel() {
            _Items = new List<MenuGroupModel>();
        }
        /// <summary>
        /// Created once in the constructor and never replaced, so it is never null.
        /// </summary>
        public List<MenuGroupModel> Groups
        {
            get
            {
                return _Items;
            }
        }
    }
}
