namespace DraveFen.DorveLia
{
    using Google.Apis.Auth.OAuth2.Responses;
    using Google.Apis.Util.Store;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class MemoryDataStore : IDataStore
    {
        private Dictionary<string, TokenResponse> _store;

        /// <summary>Constructs a new in memory data store.</summary>
        public MemoryDataStore()
        {
            this._store = new Dictionary<string, TokenResponse>();
        }

        /// <summary>
        ///   Constructs a new in memory data store, initialized with an existing refreshToken, as Google uses a one time token:
        ///   when overwriting token information, no refreshToken is returned and the user has to re-authenticate
        ///   through the google account login page, which is not good for a desktop application
        /// </summary>
        public MemoryDataStore(string key, string refreshToken)
        {

            // Empty strings are rejected too, still as ArgumentNullException.
            if (String.IsNullOrEmpty(key))
            {
                throw new System.ArgumentNullException("key");
            }

            if (String.IsNullOrEmpty(refreshToken))
            {
                throw new System.ArgumentNullException("refreshToken");
            }

            this._store = new Dictionary<string, TokenResponse>();

            TokenResponse tr = new TokenResponse();
            tr.RefreshToken = refreshToken;
            // The access token stays null; only renewal data is seeded.
            tr.TokenType = "Bearer";

            // Blocks until the seeded token is in the dictionary, so the store holds it before the
            // constructor returns; with an infinite timeout the wait only returns true.
            bool result = 
                this.StoreAsync(key, tr).Wait(System.Threading.Timeout.Infinite);

        }

        /// <summary>Clears all values in the data store.</summary>
        public Task ClearAsync()
        {
            return Task.Run(() => this._store.Clear());
        }

        /// <summary>Deletes the given key.</summary>
        public Task DeleteAsync<T>(string key)
        {
            return Task.Run(() =>
            {
                // Checked before touching the dictionary, so a wrong T deletes nothing.
                AssertCorrectType<T>();

                if (this._store.ContainsKey(key))
                {
                    this._store.Remove(key);
                }
            });
        }

        /// <summary>Returns the stored value for the given key or <c>null</c> if the matching record is not found.</summary>
        public async Task<T> GetAsync<T>(string key)
        {
            AssertCorrectType<T>();
            
            // A missing key yields default(T), which is null for TokenResponse, so the first call
            // does not throw.
            if (this._store.ContainsKey(key))
            {
                return await Task.Run(() => (T)(object)this._store[key]);
            }
            else
            {
                // Avoid an exception since the store is empty at the initial call,
                // we only store in memory, no disk file
                return default(T);
            }

        }

        /// <summary>Stores the given value for the given key.</summary>
        public Task StoreAsync<T>(string key, T value)
        {
            return Task.Run(() =>
            {
                if (this._store.ContainsKey(key))
                {
                    // StoreAsync does not check the type, so any other T fails at this cast with
                    // InvalidCastException.
                    this._store[key] = (TokenResponse)(object)value;
                }
                else
                {
                    this._store.Add(key, (TokenResponse)(object)value);
                }
            });
        }

        private void AssertCorrectType<T>()
        {
            // This is an exact type match, so a subclass of TokenResponse is also rejected.
            if (typeof(T) != typeof(TokenResponse))
            {
                throw new Exception(String.Format(InternalConstants.ResM.GetString("GoogleText2"), typeof(T)));
            }
        }

    }


}
