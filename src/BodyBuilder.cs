/*
 * Fluent builder for the JSON request envelope. Set the method name and params, then GetBody
 * stamps the envelope with a fresh Guid id.
 */
using System;
using Clients.PayMe.Enums;
using Clients.PayMe.Extensions;
using Clients.PayMe.Models;

namespace Clients.PayMe
{
    public class BodyBuilder
    {
        private readonly Body Body;
        /// <summary>
        /// Returns the same Body instance on every call and overwrites its Id, so a second call
        /// also changes an envelope already handed out.
        /// </summary>
        public Body GetBody()
        {
            Body.Id = Guid.NewGuid().ToString();
            return Body;
        }
        public BodyBuilder()
        {
            Body = new Body();
        }
        public BodyBuilder SetMethod(ReceiptsMethod method)
        {
            Body.Method = method.GetMethodName();
            return this;
        }
        public BodyBuilder SetParams(BodyParams bodyParams)
        {
            Body.Params = bodyParams;
            return this;
        }
    }
}
