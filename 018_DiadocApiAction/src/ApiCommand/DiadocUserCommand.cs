/*
 * Lists, deletes and updates the employees of a box. Listing pages through 50 employees at a time.
 * No method catches exceptions, so API errors reach the caller.
 */
using Diadoc.Api.Proto.Employees;
using NLog;
using System.Collections.Generic;

namespace DiadocApiAction.ApiCommand
{
    public class DiadocUserCommand : ApiCommand
    {
        public List<Employee> GetEmployees(string boxId)
        {
            List<Employee> employees = new List<Employee>();
            int page = 1;
            while (true)
            {
                var employeeList = DiadocInstance.CurrentApi.Api.GetEmployees(AuthToken, boxId, page, 50);
                employees.AddRange(employeeList.Employees);
                // Stops on an empty page or once the collected count reaches TotalCount. For
                // example, a TotalCount of 120 takes pages 1, 2 and 3, with 50, 50 and 20
                // employees.
                if (employeeList.Employees.Count == 0 || employees.Count >= employeeList.TotalCount)
                    break;
                page++;
            }

            return employees;
        }

        public void DeleteEmployee(string boxId, string userId)
        {
            DiadocInstance.CurrentApi.Api.DeleteEmployee(AuthToken, boxId, userId);
        }

        public Employee UpdateEmployee(string boxId, string userId, EmployeeToUpdate employeeToUpdate)
        {
            return DiadocInstance.CurrentApi.Api.UpdateEmployee(AuthToken, boxId, userId, employeeToUpdate);
        }
    }
}
