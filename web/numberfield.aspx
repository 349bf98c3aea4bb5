<%@ Page Language="C#" AutoEventWireup="true" Inherits="numberfield" %>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title></title>
</head>
<body>
  <div>
    <div>
      <div>
        <table>
          <tbody>
<%= ViewState["list"] %>
          </tbody>
          <tfoot>
            <tr>
              <td colspan="13">
                <div class="pagination">
                  <%= PageStr %>
                </div>
              </td>
            </tr>
          </tfoot>
        </table>
      </div>
    </div>
  </div>
  <br /><br /><br /><br /><br /><br /><br /><br />
</body>
</html>
