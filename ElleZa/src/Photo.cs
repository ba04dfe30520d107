/*
 * Request and reply shapes for photo exchanges. They cover uploading an image with login details,
 * a success flag with a customer ID, a per-customer photo count, and asking for one photo by
 * customer ID and index. Most constructors set false, empty strings, zero or a fresh LoginInfo, so
 * new objects of those types hold no null members.
 */
using System;

namespace ElleZa
{
    public class PhotoSendObject
    {
        public LoginInfo loginInfo { get; set; }
        public byte[] Image { get; set; }
        public PhotoToServer photoObject { get; set; }
    }

    public class PhotoReturnObject
    {
        public PhotoResponse response { get; set; }

        public PhotoReturnObject()
        {
            this.response = new PhotoResponse();
        }
    }

    public class PhotoResponse
    {
        public bool successful { get; set; }
        public string CustomerID { get; set; }

        public PhotoResponse()
        {
            this.successful = false;
            this.CustomerID = "";
        }
    }

    public class PhotoCountReturnObject
    {
        /// <summary>
        /// The initializer and the constructor both set zero, so the count reads 0 until a value is
        /// assigned.
        /// </summary>
        public int photoCountForCustomerID = 0;
        public PhotoCountReturnObject()
        {
            this.photoCountForCustomerID = 0;
        }
    }

    public class PhotoFromServer
    {
        public LoginInfo loginInfo { get; set; }
        public string customerID { get; set; }
        public int index { get; set; }
        public PhotoFromServer()
        {
            this.loginInfo = new LoginInfo();
            this.customerID = "";
            this.index = 0;
        }

        /// <summary>
        /// Gets a fresh LoginInfo rather than one passed in; only the customer ID and index come
        /// from the arguments.
        /// </summary>
        public PhotoFromServer(string cID, int i)
        {
            this.loginInfo = new LoginInfo();
            this.customerID = cID;
            this.index = i;
        }
    }

    public class PhotoRequestResponse
    {
        public string customerID { get; set; }
        public Byte[] Image { get; set; }
    }
}
