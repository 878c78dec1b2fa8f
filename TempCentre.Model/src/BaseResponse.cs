/*
 * Abstract response base that stores the outcome as a free-form StatusCode string plus an optional
 * ErrorMessage. Success and Error write the status, and IsSuccess reads it back
 * case-insensitively.
 */
using System;
namespace TempCentre.Model
{
    /// <summary>
    /// 请求结果响应体
    /// </summary>
    public abstract class BaseResponse
    {
        /// <summary>
        /// 请求结果对象的标识
        /// </summary>
        public virtual bool IsSuccess()
        {
            // A null, empty or whitespace-only status counts as failure.
            if (string.IsNullOrWhiteSpace(StatusCode))
            {
                return false;
            }
            // ToLower makes the check case-insensitive, so "Success" and "TRUE" both pass; any
            // other value, such as "ok", falls through to false.
            switch (StatusCode.ToLower())
            {
                case "success":
                    return true;
                case "true":
                    return true;
                case "error":
                    return false;
                case "false":
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 请求结果状态码
        /// <para>success||error</para>
        /// </summary>
        public string StatusCode { get; set; }
        /// <summary>
        /// 请求出错时报的错误信息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 请求成功时返回”success“
        /// </summary>
        public virtual void Success()
        {
            this.StatusCode = "success";
        }

        /// <summary>
        /// 请求出错时返回“error”
        /// </summary>
        public virtual void Error()
        {
            // Leaves any earlier ErrorMessage in place; only the overload below replaces it.
            this.StatusCode = "error";
        }

        /// <summary>
        /// 请求出错时返回“error”，同时设置错误信息
        /// </summary>
        /// <param name="errorMessage">错误信息</param>
        public virtual void Error(string errorMessage)
        {
            this.StatusCode = "error";
            this.ErrorMessage = errorMessage;
        }
    }
}
