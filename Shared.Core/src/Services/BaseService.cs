using Shared.Core.Helpers;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Core.Services
{
    /// <summary>
    /// Base for services of item type T; holds the session and the layout manager used for toasts.
    /// </summary>
    public abstract class BaseService<T> where T : class, new()
    {
        protected readonly ISession Session;
        protected readonly ILayoutManager LayoutManager;

        /// <summary>
        /// Both dependencies are stored as given, with no null checks.
        /// </summary>
        public BaseService(ISession session, ILayoutManager layoutManager)
        {
            this.Session = session;
            this.LayoutManager = layoutManager;
        }


        /// <summary>
        /// Display a toast.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <param name="response"></param>
        /// <param name="successMessage"></param>
        /// <param name="failureMessage"></param>
        /// <param name="preToastCallback"></param>
        /// <param name="postToastCallback"></param>
        protected void DisplayToast<TItem>(Tuple<MobileResponse, TItem> response, string successMessage, string failureMessage, Action<TItem> preToastCallback = null, Action<TItem> postToastCallback = null)
        {
            // When the response has an error but no messages, a single failure message is added so
            // the toast always has text to show.
            if (response.Item1.HasError)
            {
                if (response.Item1.Messages == null || response.Item1.Messages.Count == 0)
                   response.Item1.Messages = new List<EventMessage>() { new EventMessage() { Message = failureMessage } };
            }

            // Called for both success and failure; the handler picks the message from the response
            // and runs the callbacks around the toast.
            LayoutManager.HandleActionedItemResponseToast(successMessage, response, preToastCallback, postToastCallback);
        }


        /// <summary>
        /// Get all the items from the specified endpoint.
        /// </summary>
        /// <param name="endpoint"></param>
        public async Task<IEnumerable<T>> GetAllAsync(string endpoint)
        {
            // Returns null without calling the endpoint.
            return null;
        }

        /// <summary>
        /// Get an item from the specified endpoint by is id.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="id"></param>
        public Task<T> GetAsync(string endpoint, int id)
        {
            // These methods throw a TrackedException of type NotImplemented.
            throw new Helpers.TrackedException("GetAsync was called but not implemented", ExceptionType.NotImplemented);
        }

        /// <summary>
        /// Post an item in the specified endpoint.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="item"></param>
        public Task PostAsync(string endpoint, T item)
        {
            throw new Helpers.TrackedException("PostAsync was called but not implemented", ExceptionType.NotImplemented);
        }

        /// <summary>
        /// Put an item in the specified endpoint.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="item"></param>
        public Task PutAsync(string endpoint, T item)
        {
            throw new Helpers.TrackedException("PutAsync was called but not implemented", ExceptionType.NotImplemented);
        }

        /// <summary>
        /// Delete an item in the specified endpoint.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="item"></param>
        public Task DeleteAsync(string endpoint, T item)
        {
            throw new Helpers.TrackedException("DeleteAsync was called but not implemented", ExceptionType.NotImplemented);
        }
    }
}
